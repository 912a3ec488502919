/*
 * Each frame, checks the truck's health and, the first time it is zero or below, lowers the
 * level's kill count, spawns fire particles and stops the truck's path movement.
 */
using UnityEngine;

public class TruckHealth : MonoBehaviour
{
    public int truckHealth;
    public GameObject fireParticles;
    public bool onceFlag = false;

    void Start()
    {
        onceFlag = true;
        fireParticles.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(truckHealth <= 0 && onceFlag)
        {
            LevelManager.instance.currentLevelKills--;
            Debug.Log("TRUCK DESTROYED");
            Instantiate(fireParticles);
            fireParticles.SetActive(true);
            // Clearing the flag stops this block from running again on later frames while health
            // stays at or below zero.
            onceFlag = false;
            this.gameObject.GetComponent<FollowPath>().speed = 0;
        }
    }
}
