/*
 * Runs the level countdown. The limit comes from the saved level number and ticks down while the
 * time UI flag is on and the game is not paused. When it runs out, it either pauses and offers a
 * rewarded video, or loads the next scene with a time's-up result. TimeReward and Cancel are the
 * two ways out of that offer.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeController : MonoBehaviour
{
    public Text timeText;
    public AudioClip failSound;

    /// <summary>
    /// Indexed by level number minus one, so LevelID must be 1 to 10; for example, level 2 gets 180
    /// seconds.
    /// </summary>
    public int[] timeToCompleteLevels = new int[10]
    {
        580, 180, 160, 370, 350, 330, 480, 470, 460, 510
    };

    int lvlNo;

    public static float timeToCompleteLevel;
    public static bool isTimeOver;
    public static bool isGamePaused;
    public GameObject allPanels;
    public Camera cam;

    RaycastHit hit;
    Ray ray;

    static bool digCount;
    public static bool digCount2;
    public static bool levelCompl;

    public static TimeController Instance;
    public static int counter = 1;
    bool checkIt;
    AudioSource mainCamAudio;
	// Use this for initialization
	void Awake ()
	{
        Instance = this;       
	}
	
	void Start ()
	{
        mainCamAudio = GameObject.FindWithTag("MainCamera").transform.GetComponent<AudioSource>();
        Starter();
        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
    }

    public void Starter()
    {

        lvlNo = PlayerPrefs.GetInt("LevelID");
        timeToCompleteLevel = timeToCompleteLevels[lvlNo - 1];
        checkIt = false;
        counter = 1;
        isTimeOver = false;
        isGamePaused = false;
    }
    // Update is called once per frame
    void Update ()
    {
        if (UIManager.isTime)
        {
            if (timeToCompleteLevel >= 0 && isGamePaused == false)
            {
                timeToCompleteLevel -= Time.deltaTime;
            }

            // Once the time goes negative it stops decreasing, and isTimeOver keeps this branch
            // from running more than once.
            if (timeToCompleteLevel < 0 && isTimeOver == false)
            {
                mainCamAudio.PlayOneShot(failSound);
                isTimeOver = true;
                if (AdsPlugin.Instance.rewardedAvailable() && PlayerPrefs.GetInt("ExtraTime") == 0)
                {
                    Time.timeScale = 0; 
                    Rewarded_Video.Instance.RewardedPanel.SetActive(true);
                    Rewarded_Video.Instance.RewardedPanel.transform.GetChild(0).GetComponent<Text>().text = "Watch Video Ad To Gain Some Extra Time...";
                    Rewarded_Video.Instance.setvalue(1);
                    // Setting the flag limits the offer to one per run while it stays 1.
                    PlayerPrefs.SetInt("ExtraTime", 1);
                    print("Time's Up offer rewarded Video..");
                }
                else
                {
                    PlayerPrefs.SetString("GameOver", "Time'sUp");
                    Application.LoadLevel(Application.loadedLevel + 1);                   
                }
               
            }

            // Casting to int drops the fraction first; for example, 125.7 gives 2 and 5, shown as
            // 02:05.
            int minutes = Mathf.FloorToInt((int)timeToCompleteLevel / 60);
            int seconds = Mathf.FloorToInt((int)timeToCompleteLevel % 60);
            timeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        }
    }

    public void Cancel()
    {
        Rewarded_Video.Instance.RewardedPanel.SetActive(false);
        PlayerPrefs.SetString("GameOver", "Time'sUp");
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void TimeReward()
    {
        isTimeOver = false;
        Rewarded_Video.Instance.RewardedPanel.SetActive(false);
        // Grants a flat 30 seconds and resumes the time that the offer paused.
        timeToCompleteLevel = 30;
        Time.timeScale = 1;
    }
}
