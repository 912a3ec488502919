/*
 * Runs a reward ladder whose whole state lives in PlayerPrefs: "TotalCash" holds the balance,
 * "totalRewardGet" counts claimed rungs from 0 to 8, and "sysString" holds the time of the last
 * claim. On the first run Start stores a baseline time. Each Start fills the cash and level
 * labels, measures days since that stored time, lets unlockReward grant at most one rung, and then
 * has rewardPanelFunc hide one icon per claimed rung. A separate rewarded video path adds 20 cash
 * when an ad is watched to the end.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

public class TimeRewardTest : MonoBehaviour
{



    /// <summary>
    /// Cash labels on different screens; the code that changes TotalCash saves first and then
    /// rewrites these from PlayerPrefs rather than from a local value.
    /// </summary>
    public Text totalCashGunText;
    public Text totalCashLevelSelection;
    public Text totalCashTapToHunt;

    /// <summary>
    /// Assigned in Awake, so other scripts can reach this component once scene loading has run
    /// Awake.
    /// </summary>
    public static TimeRewardTest instance;
    public Text totalCashTestMain;
    public Text totalCashTestInApp;

    /// <summary>
    /// Show the unlocked level count as "n / 10".
    /// </summary>
    public Text totalLevelTextMain;
    public Text totalLevelTextInApp;

    private DateTime currentDate;
    private DateTime oldDate;

    /// <summary>
    /// Fractional days between now and the last stored claim time; Start writes it and then
    /// unlockReward reads it, so Start must set it first.
    /// </summary>
    private double result;

    /// <summary>
    /// One icon per ladder rung; rewardPanelFunc hides the first totalRewardGet entries, so once
    /// the ladder is finished the array needs at least 8 elements.
    /// </summary>
    public GameObject[] rewardIcon;


    void Awake()

    {


        instance = this;
    }

    void Start()
    {

        // GetInt returns 0 for a missing key, so on the very first run the current time becomes
        // the baseline, and the flag stops later runs from overwriting it.
        if (PlayerPrefs.GetInt("oneTimeTime") == 0)
        {

            // ToBinary packs the DateTime, including its Kind, into a long; it is stored as text
            // because PlayerPrefs has no 64-bit integer setter.
            PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("oneTimeTime", 1);


        }
        // GetInt returns 0 when no cash has been saved yet, so a new player sees 0.
        totalCashTestMain.text = PlayerPrefs.GetInt("TotalCash").ToString();
        totalCashTestInApp.text = PlayerPrefs.GetInt("TotalCash").ToString();

        totalLevelTextMain.text = PlayerPrefs.GetInt("unlockedlevel").ToString() + " / 10";
        totalLevelTextInApp.text = PlayerPrefs.GetInt("unlockedlevel").ToString() + " / 10";

        totalCashGunText.text = PlayerPrefs.GetInt("TotalCash").ToString();
        totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();

        totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();

        currentDate = DateTime.Now;
        string sysDateStringOld = PlayerPrefs.GetString("sysString");

        // Reverses the encoding used when the time was stored; Convert.ToInt64 throws if the
        // stored text is not a number.
        DateTime oldDate = DateTime.FromBinary(Convert.ToInt64(sysDateStringOld));

        print("oldDate: " + oldDate);

        var diff = currentDate.Subtract(oldDate);

        print("Difference: " + diff);

        // TotalDays keeps the fraction. For example, 36 hours since the last claim gives 1.5,
        // which passes the 1-day rung but not the 3-day one.
        result = currentDate.Subtract(oldDate).TotalDays;

     

        print("REsult: " + result);

        // Must run before rewardPanelFunc so that a rung claimed now is already counted when icons
        // are hidden.
        unlockReward();

        rewardPanelFunc();


    }

    // Update is called once per frame
    void Update()
    {

    }

    public void rewardPanelFunc()

    {

        // Hides icons 0 through totalRewardGet-1. With 3 rungs claimed, icons 0, 1 and 2 go
        // inactive. Nothing here turns icons back on.
        for (int i = 0; i < PlayerPrefs.GetInt("totalRewardGet"); i++)
        {

            rewardIcon[i].SetActive(false);
        }

    }


    /// <summary>
    /// Grants at most one rung per call: the else-if chain picks only the branch for the current
    /// totalRewardGet. A claim resets the stored time, so each threshold counts days since the
    /// previous claim, not since the first run. Rungs 0 to 7 need 1, 3, 5, 7, 9, 10, 15 and 18 days
    /// and pay 600, 520, 450, 400, 360, 300, 240 and 200. At 8 no branch matches and the ladder
    /// ends.
    /// </summary>
    void unlockReward()

    {
        if (PlayerPrefs.GetInt("totalRewardGet") == 7)

        {
            // Last rung. After this, totalRewardGet stays at 8 and later calls grant nothing.
            if (result >= 18)
            {
                PlayerPrefs.SetInt("totalRewardGet", 8);

                // Needs GuiManager.instance to be set before this Start runs.
                GuiManager.instance.rewardPanel.SetActive(true);

                PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());



                // Read, add and write on the saved balance; the labels below read the new value
                // back.
                int x = PlayerPrefs.GetInt("TotalCash");

                x += 200;
                PlayerPrefs.SetInt("TotalCash", x);
                totalCashTestMain.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashTestInApp.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashGunText.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();

                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();




            }

        }

        else if (PlayerPrefs.GetInt("totalRewardGet") == 6)

        {
                

                // At rung 6, a result of 14.9 days pays nothing and leaves the stored time
                // unchanged, so the wait keeps building; 15.0 pays 240 and restarts the clock.
                if (result >= 15)
                {
                    PlayerPrefs.SetInt("totalRewardGet", 7);

                    GuiManager.instance.rewardPanel.SetActive(true);

                    PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());


                    int x = PlayerPrefs.GetInt("TotalCash");
                    x += 240;
                    PlayerPrefs.SetInt("TotalCash", x);
                totalCashTestMain.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashTestInApp.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashGunText.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();

                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();


            }
            
            

        }

        else if (PlayerPrefs.GetInt("totalRewardGet") == 5)

        {
           

                // The 10-day wait here is counted from the rung 4 claim, not from the first
                // launch.
                if (result >= 10)
                {
                    PlayerPrefs.SetInt("totalRewardGet", 6);

                    GuiManager.instance.rewardPanel.SetActive(true);

                    PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());


                    int x = PlayerPrefs.GetInt("TotalCash");
                    x += 300;
                    PlayerPrefs.SetInt("TotalCash", x);
                totalCashTestMain.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashTestInApp.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashGunText.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();

                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();


            }

        }
        else if (PlayerPrefs.GetInt("totalRewardGet") == 4)

        {
            

                if (result >= 9)
                {
                    PlayerPrefs.SetInt("totalRewardGet", 5);

                    GuiManager.instance.rewardPanel.SetActive(true);

                    PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
                    int x = PlayerPrefs.GetInt("TotalCash");
                    x += 360;
                    PlayerPrefs.SetInt("TotalCash", x);
                totalCashTestMain.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashTestInApp.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashGunText.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();

                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();


            }

        }

        else if (PlayerPrefs.GetInt("totalRewardGet") == 3)

        {


            // Rung 3 reaches a full week since the previous claim.
            if (result >= 7)
            {
                PlayerPrefs.SetInt("totalRewardGet", 4);

                GuiManager.instance.rewardPanel.SetActive(true);

                PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
                int x = PlayerPrefs.GetInt("TotalCash");
                x += 400;
                PlayerPrefs.SetInt("TotalCash", x);
                totalCashTestMain.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashTestInApp.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashGunText.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();

                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();

                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();

                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();
            }

        }


        else if (PlayerPrefs.GetInt("totalRewardGet") == 2)

        {


            if (result >= 5)
            {
                PlayerPrefs.SetInt("totalRewardGet", 3);
                GuiManager.instance.rewardPanel.SetActive(true);

                PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
                int x = PlayerPrefs.GetInt("TotalCash");
                x += 450;
                PlayerPrefs.SetInt("TotalCash", x);
                totalCashTestMain.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashTestInApp.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashGunText.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();

                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();
            }

        }


        else if (PlayerPrefs.GetInt("totalRewardGet") == 1)

        {


            if (result >= 3)
            {
                PlayerPrefs.SetInt("totalRewardGet", 2);
                GuiManager.instance.rewardPanel.SetActive(true);

                PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());

                int x = PlayerPrefs.GetInt("TotalCash");
                x += 520;
                PlayerPrefs.SetInt("TotalCash", x);
                totalCashTestMain.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashTestInApp.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashGunText.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();

                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();
            }

        }


        else if (PlayerPrefs.GetInt("totalRewardGet") == 0)
        {
            // First rung, reached one full day after the baseline stored on first launch.
            if (result >= 1)
            {
                PlayerPrefs.SetInt("totalRewardGet", 1);
                GuiManager.instance.rewardPanel.SetActive(true);

                // A player who returns after 20 days at rung 0 gets only 600 here. The 3-day wait
                // for rung 1 then starts from this moment.
                PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
                int x = PlayerPrefs.GetInt("TotalCash");
                x += 600;
                PlayerPrefs.SetInt("TotalCash", x);
                totalCashTestMain.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashTestInApp.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashGunText.text = PlayerPrefs.GetInt("TotalCash").ToString();
                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();

                totalCashLevelSelection.text = PlayerPrefs.GetInt("TotalCash").ToString();
            }

        }
    }


    /// <summary>
    /// Plays the ad placement named "rewardedVideo"; the outcome arrives later through
    /// HandleShowResult, not as a return value.
    /// </summary>
    public void ShowRewardedVideo()
    {
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// In this method, result is the ad outcome parameter, which hides the days field of the same
    /// name.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        // Only a fully watched video pays, adding 20 to the stored balance. Skipped and failed
        // plays change nothing and only log.
        if (result == ShowResult.Finished)
        {
            int x = PlayerPrefs.GetInt("TotalCash");
            x += 20;

            PlayerPrefs.SetInt("TotalCash", x);
            totalCashTestMain.text = PlayerPrefs.GetInt("TotalCash").ToString();
            totalCashTestInApp.text = PlayerPrefs.GetInt("TotalCash").ToString();
            totalCashGunText.text = PlayerPrefs.GetInt("TotalCash").ToString();

            Debug.Log("Video completed - Offer a reward to the player");

        }
        else if (result == ShowResult.Skipped)
        {
            //Ignore any reward.
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }
}
