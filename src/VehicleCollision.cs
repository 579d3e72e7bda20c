/*
 * Handles the player vehicle's triggers and collisions. Triggers other than the four named ones
 * are switched off with their parent unless tagged Traffic, in which case the run ends. A first
 * traffic collision shows a warning. A later one offers a rewarded ad if one is available and
 * CrashChance is still 0, and otherwise stores the game-over result and loads the next scene in
 * build order. Any collision not with Road or SideWalk is then reported to GamePlay at most once
 * per two seconds. VehicleIndicator uses Instance to reach the warning panel and texts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VehicleCollision : MonoBehaviour
{

	private bool collisionDetectionStart;
	private bool collisionOccured;
    /// <summary>
    /// Static, so the count survives scene loads until CrashReward resets it.
    /// </summary>
    public static int collisionwarning = 0;
    public GameObject WarningPanel;
    public GamePlay gamePlay;
    public static VehicleCollision Instance;

    public Text Left_atmptsTxt;
    public Text violationTxt;

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
	{
		collisionDetectionStart = false;
		// For this half second only the GamePlay report is skipped; the traffic warning logic in
		// OnCollisionEnter does not check the flag.
		Invoke ("enableCollisionDetection", 0.5f);

        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
    }

	private void enableCollisionDetection ()
	{
		collisionDetectionStart = true;
	}

	void OnTriggerEnter (Collider collider) {
		if(collider.name!="1st" && collider.name != "2nd" && collider.name != "3rd" && collider.name != "4th")
		{
			print ("CheckPoint");
			if (!collider.transform.tag.Contains ("Traffic")) {
				print(collider.tag+"testing");
				collider.gameObject.SetActive(false);
				collider.transform.parent.gameObject.SetActive(false);
			}
			if (collider.transform.tag.Contains ("Traffic")) {
				print ("Traffic");
				PlayerPrefs.SetString("GameOver","Crashed");
				SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);


			}
		}
	}


    public void Cancel()
    {
        PlayerPrefs.SetString("GameOver", "Crashed");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void CrashReward()
    {
        Rewarded_Video.Instance.RewardedPanel.SetActive(false);
        collisionwarning = 0;
        Time.timeScale = 1;
    }
	void OnCollisionEnter(Collision collision)
	{

        if (collision.gameObject.tag == "Traffic" && collisionwarning >= 1)
        {
            
            if (AdsPlugin.Instance.rewardedAvailable() && PlayerPrefs.GetInt("CrashChance") == 0)
            {
                Rewarded_Video.Instance.setvalue(3);
                Rewarded_Video.Instance.RewardedPanel.SetActive(true);
                Rewarded_Video.Instance.RewardedPanel.transform.GetChild(0).GetComponent<Text>().text = "Crashed : Watch Video Ad To Get One More Chance...";
                PlayerPrefs.SetInt("CrashChance", 1);
                // Pauses play until CrashReward restores a time scale of 1.
                Time.timeScale = 0;
            }
            else
            {
                PlayerPrefs.SetString("GameOver", "Crashed");
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }
        else if (collision.gameObject.tag == "Traffic")
        {
            // A CrashChance of 1 means the ad chance was already taken. After CrashReward zeroes
            // collisionwarning, the next traffic hit lands here and ends the run.
            if (PlayerPrefs.GetInt("CrashChance") == 1)
            {
                PlayerPrefs.SetString("GameOver", "Crashed");
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
            else
            {
                Debug.Log("Collision Warning Panel");
                collisionwarning++;
                WarningPanel.SetActive(true);
                WarningPanel.transform.GetChild(0).GetComponent<Text>().text = "Avoid Any More Crash To Get Caught";
                Instance.Left_atmptsTxt.gameObject.SetActive(false);
            }
        }
        
        

        if (!collisionDetectionStart) {
				return;
		}
		if (collisionOccured) {
			return;
		} 

		if (collision.gameObject.tag.Equals ("Road") || collision.gameObject.tag.Equals("SideWalk")) {
			return;
		}

		// Cleared by collisionCoolDown two seconds later, so lasting contact with one obstacle is
		// reported once.
		collisionOccured = true;
		Invoke ("collisionCoolDown", 2f);
		gamePlay.collisionOccured ();
		Debug.Log ("Collision Occur with " + collision.gameObject.name);

	}

	void collisionCoolDown()
	{
		collisionOccured = false;
	}


}
