using UnityEngine;

public class LevelLocks : MonoBehaviour
{
    public GameObject[] levelLock;
    public int noOfLevelComplete;
    // Start is called before the first frame update
    void Start()
    {
        noOfLevelComplete = PlayerPrefs.GetInt("unlockedlevel");
        // An unlockedlevel count of N hides the first N locks, so levelLock needs at least N
        // entries. A count of zero hides none.
        for (int i = 1; i <=noOfLevelComplete; i++)
        {
            levelLock[i-1].SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
 
}
