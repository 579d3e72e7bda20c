/*
 * Detects wrong turns at junctions and escalates them into warnings and game over. Trigger cubes
 * carry numeric tags, and the first two entered are stored in cubeIds. Turn maps the ordered pair
 * to a direction, and a non-straight turn absent from UIManager.turn counts as a violation.
 * Violations are warned about through VehicleCollision.Instance's panel and texts until five are
 * counted. The next one offers a rewarded ad if ViolationChance is 0, or else stores the game-over
 * result and loads the next scene. Leaving a cube after both slots are filled clears them for the
 * next junction.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class VehicleIndicator : MonoBehaviour
{

	public static int warningAttempts = 0;
	private int TotalAttempts = 5;
    
    public static VehicleIndicator Instance;

	private int[] cubeIds = new int[2];
    void Awake()
    {
        Instance = this;

        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
    }

    void OnTriggerEnter (Collider collider)
	{

		if(!collider.transform.parent.tag.Contains("Task"))
		{
			print ("@@@@......Else part....@@@@");
			// 0 marks an empty slot. The tag must parse as an integer or int.Parse throws, and a
			// tag of 0 leaves the slot open.
			if(cubeIds[0] == 0)
			{
				Debug.Log (collider.tag+"tag...");
				cubeIds [0] = int.Parse (collider.tag);
			}
			else if(cubeIds[1] == 0)
			{
				cubeIds [1] = int.Parse (collider.tag);	
			}



			// With only one cube recorded, Turn sees a 0 and returns Straight, so nothing is
			// judged until the second cube.
			if (!(UIManager.turn.Contains (Turn ())) && !(Turn ().Contains ("Straight"))) {
				if (warningAttempts >= TotalAttempts) {
                    if (AdsPlugin.Instance.rewardedAvailable() && PlayerPrefs.GetInt("ViolationChance") == 0)
                    {
                        Rewarded_Video.Instance.setvalue(4);
                        Rewarded_Video.Instance.RewardedPanel.SetActive(true);
                        Rewarded_Video.Instance.RewardedPanel.transform.GetChild(0).GetComponent<Text>().text = "Violation :Watch Video Ad To Get One Extra Chance...";
                        PlayerPrefs.SetInt("ViolationChance", 1);
                        Time.timeScale = 0;
                    }
                    else
                    {
                        PlayerPrefs.SetString("GameOver", "Violation1");
                        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                    }


                } else {
                    // After ViolationReward zeroes warningAttempts the flag stays 1, so the next
                    // violation ends the run here.
                    if (PlayerPrefs.GetInt("ViolationChance") == 1)
                    {
                        PlayerPrefs.SetString("GameOver", "Violation1");
                        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                    }
                    else
                    {
                        warningAttempts = warningAttempts + 1;
                        // Example: a first violation raises warningAttempts from 0 to 1, so the
                        // panel says 4 chances left and the counter reads 1 / 5.
                        int attempts = TotalAttempts - warningAttempts;

                        VehicleCollision.Instance.WarningPanel.SetActive(true);
                        VehicleCollision.Instance.WarningPanel.transform.GetChild(0).GetComponent<Text>().text = "Warning! " + attempts + " Chance Left For Any Violation To Get Caught";
                        VehicleCollision.Instance.Left_atmptsTxt.text = "Violations " + warningAttempts + " / " + TotalAttempts;
                        VehicleCollision.Instance.Left_atmptsTxt.gameObject.SetActive(true);

                        VehicleCollision.Instance.violationTxt.text = warningAttempts + " / " + TotalAttempts;
                    }
                }
			}
		}
	}
    public void ViolationReward()
    {
        warningAttempts = 0;
        Rewarded_Video.Instance.RewardedPanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void cancel()
    {
        PlayerPrefs.SetString("GameOver", "Violation1");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

    }
	void OnTriggerExit(Collider collider)
	{
		if(!collider.transform.parent.tag.Contains("Task"))
		{
			if(cubeIds[0] != 0 && cubeIds[1] != 0)
			{
				cubeIds [0] = 0;
				cubeIds [1] = 0;
			}
		}
	}

	private string Turn()
	{
		// Pairs are ordered: cube 1 then cube 3 is Right, while 3 then 1 is Left.
		if((cubeIds[0] == 1 && cubeIds[1] == 3) || (cubeIds[0] == 2 && cubeIds[1] == 4) || (cubeIds[0] == 3 && cubeIds[1] == 2) || (cubeIds[0] == 4 && cubeIds[1] == 1))
		{
			return "Right";
		}
		if((cubeIds[0] == 3 && cubeIds[1] == 1) || (cubeIds[0] == 4 && cubeIds[1] == 2) || (cubeIds[0] == 2 && cubeIds[1] == 3) || (cubeIds[0] == 1 && cubeIds[1] == 4))
		{
			return "Left";
		}
		else
			return "Straight";
	}
}
