using UnityEngine;

/// <summary>
/// Menu and level UI: shows one panel at a time, the reward, game-over and level-complete panels,
/// and keeps the kill counters of level waves (monstersKilled) and arena waves (monster2).
/// </summary>
public class GuiManager : MonoBehaviour
{
    public static GuiManager instance;
    public GameObject[] uiPanels;
    public GameObject[] descriptionPanels;
    public GameObject[] cameras;
    public GameObject rewardPanel;
    public GameObject gameOverPanel;
    public GameObject levelCompletePanel;
    public GameObject headShotText;
    public int monstersKilled;
    public int monster2;

    void Awake()
    {
        instance = this;
    }

    public void SetUiPanels(int panelNo)
    {
        ShowOnly(uiPanels, panelNo);
    }

    public void SetDescriptionPanels(int panelNo)
    {
        ShowOnly(descriptionPanels, panelNo);
    }

    void ShowOnly(GameObject[] panels, int panelNo)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(i == panelNo);
        }
    }

    public void OnGameOver()
    {
        gameOverPanel.SetActive(true);
    }

    public void OnLevelComplete()
    {
        levelCompletePanel.SetActive(true);
        if (LevelManager.instance)
        {
            LevelManager.instance.LevelUnlocking();
        }
    }

    public void OnLevelCompleteDM()
    {
        OnLevelComplete();
    }

    public void ShowHeadShot()
    {
        headShotText.SetActive(true);
        Invoke("HeadShotOff", 1f);
    }

    void HeadShotOff()
    {
        headShotText.SetActive(false);
    }
}
