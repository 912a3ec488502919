/*
 * Drives the level timer and wave progression. In scene "01", Start puts the player at the spawn
 * point for the saved LevelId and loads that level's time limit; Update then counts down, fills
 * the time bar and ends the game once when time runs out. waves and wavesArena compare
 * GuiManager's kill counters with the bull generator's current wave size. When a wave is cleared
 * they advance the wave number, make the next wave two bulls larger, spawn it, and flash the wave
 * label. waves also completes the level after two, three or four waves, depending on LevelId.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    static GameManager Instance;
    public static GameManager instance
    {
        get { return Instance; }
    }

    public Text timeText;
    public GameObject bullGeneratorScript;
    public int wavesNo;
    public GameObject player;
    public GameObject[] playerSpawnPoint;
    public Image timeBar;
    float TotalTime;
    public float timePass;
    public int[] levelTime;
    public bool once;
    public Text waveText;
    void Awake()
    {
        // Assigned on every Awake, so the most recently awoken GameManager is the one returned.
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        if(SceneManager.GetActiveScene().name == "01")
        {
            // LevelId defaults to 0 when unset; playerSpawnPoint and levelTime both need an entry
            // for every id that can be saved.
            player.transform.position = new Vector3(playerSpawnPoint[PlayerPrefs.GetInt("LevelId")].transform.position.x, playerSpawnPoint[PlayerPrefs.GetInt("LevelId")].transform.position.y, playerSpawnPoint[PlayerPrefs.GetInt("LevelId")].transform.position.z);
            once = false;


            
            TotalTime = levelTime[PlayerPrefs.GetInt("LevelId")];
            timePass = TotalTime;
        }

        waveText.text = "Wave 1";
        // The label shows "Wave 1" for two seconds and is then cleared.
        Invoke("WaveTextOff",2f);

    }

    // Update is called once per frame
    void Update()
    {

        if (SceneManager.GetActiveScene().name == "01")
        {
            if (!once)
            {
                timePass -= Time.deltaTime;

                // The bar shows the remaining fraction: for example, 30 of 60 seconds left gives
                // 0.5.
                timeBar.fillAmount = timePass / TotalTime;

                // "f0" rounds to whole seconds, so 12.6 is shown as "13".
                timeText.text = timePass.ToString("f0");
                
                if (timePass <= 0f)
                {
                    GuiManager.instance.OnGameOver();
               
                    // Setting once stops the countdown so OnGameOver is called a single time.
                    once = true;
                }
            }  
           
        }
    }
    
    public void waveTextShow()
    {
        // wavesNo has already been incremented, so clearing the first wave shows "Wave 2".
        waveText.text = "Wave " + (wavesNo + 1);
    }

    public void wavesArena()
    {
        if (GuiManager.instance.monster2 >= NewLevelBullGenerator1.instance.noOfBullsInLevel[0])
        {
            wavesNo++;
            NewLevelBullGenerator1.instance.counterBull = 0;
            // Each wave is two bulls larger than the last, for example 5 then 7. Spawn and kill
            // counters restart from zero.
            NewLevelBullGenerator1.instance.noOfBullsInLevel[0] = NewLevelBullGenerator1.instance.noOfBullsInLevel[0] + 2;
            NewLevelBullGenerator1.instance.GenerateOrc();
            GuiManager.instance.monster2 = 0;
            Invoke("waveTextShow", .5f);
            Invoke("WaveTextOff", 2f);
        }
    }
    public void waves()
    {
        if (GuiManager.instance.monstersKilled >= NewLevelBullGenerator.instance.noOfBullsInLevel[PlayerPrefs.GetInt("LevelId")])
        {
            wavesNo++;
            NewLevelBullGenerator.instance.counterBull = 0;
            NewLevelBullGenerator.instance.noOfBullsInLevel[PlayerPrefs.GetInt("LevelId")] = NewLevelBullGenerator.instance.noOfBullsInLevel[PlayerPrefs.GetInt("LevelId")] + 2;
            NewLevelBullGenerator.instance.GenerateOrc();
            GuiManager.instance.monstersKilled = 0;
            Invoke("waveTextShow",.5f);
            Invoke("WaveTextOff", 2f);

        }
        // Runs on every call, not only when a wave was just cleared. Level 0 ends at two waves,
        // level 1 at three, and any other level at four.
        if (PlayerPrefs.GetInt("LevelId") == 0)
        {
            if (wavesNo >= 2)
            {
                bullGeneratorScript.GetComponent<NewLevelBullGenerator>().enabled = false;
                Invoke("levelComplete", .3f);
            }
        }
        else if (PlayerPrefs.GetInt("LevelId") == 1)
        {
            if (wavesNo >= 3)
            {
                bullGeneratorScript.GetComponent<NewLevelBullGenerator>().enabled = false;
                Invoke("levelComplete", .3f);

            }
        }
        else
        {
            if (wavesNo >= 4)
            {
                // The delay means the generator is disabled before levelComplete runs, whatever
                // the order of these two lines.
                Invoke("levelComplete", .3f);
                bullGeneratorScript.GetComponent<NewLevelBullGenerator>().enabled = false;
            }
        }
    }
    void levelComplete()
    {
        GuiManager.instance.OnLevelComplete();
    }
    void WaveTextOff()
    {
        waveText.text = string.Empty;
    }
}
