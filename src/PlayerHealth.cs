/*
 * Tracks player health and animates the fill bar toward it. ReduceHealth starts a slide from the
 * bar's shown value to the new health and resets t. Update advances t by 0.5 per second, so each
 * slide takes about two seconds. Health at or below -1 triggers the AplovinAd call once; at or
 * below 20 the bar turns red.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public bool onced;
	public GameObject ModeImage;
    public float playerHealth;
    public float damageFactor;
    public float minimum;
    /// <summary>
    /// t is static, so every PlayerHealth shares one slide position.
    /// </summary>
    static float t = 0.0f;
    public Text healthText;
    public Image healthIndicator;
    public float maximum = 100.0f;
    static PlayerHealth Instance = null;
    public static PlayerHealth instance
    {
        get
        {
            return Instance;
        }

    }
    void Awake()
    {
        Instance = this;
        onced = false;
    }
    void Start()
    {
        minimum = maximum = playerHealth;
        Invoke("modeImageFunc", 5f);
        onced = false;
    }
    public void modeImageFunc(){
		ModeImage.SetActive(false);
    }
    void Update()
    {
        healthIndicator.fillAmount = (Mathf.Lerp(maximum, minimum, t))/100;
        healthText.text = playerHealth + " / 100";
        t += 0.5f * Time.deltaTime;
        // After reaching the end, the start point moves to the end and t resets, so the bar
        // settles on the current value.
        if (t > 1.0f)
        {
            maximum = minimum;
            t = 0.0f;
        }
    }
    public void ReduceHealth()
    {
        // The slide starts from the bar's current value, so a hit mid-slide continues from there:
        // a fill of 0.8 with health dropping from 70 to 60 slides from 80 to 60.
        maximum = healthIndicator.fillAmount * 100;
        playerHealth -= damageFactor;
        minimum = playerHealth;
        t = 0.0f;
        if (playerHealth <= -1 && !onced)
        {
            AplovinAd.instance.TriggerSpecfic();
            onced = true;
        }else
        if (playerHealth <= 20)
        {
            healthIndicator.color = Color.red;
        }
    }
}
