/*
 * Runs a level. Start reads CarID and LevelID from PlayerPrefs to turn on the chosen vehicle,
 * point the camera at it and enable the level's first task child. Each frame, Update checks
 * whether the current task object has turned itself off; when it has, the next child is enabled
 * and the Arrow is aimed at it. Once every task is done, or collisions use up the lives, a
 * GameOver result string is saved and the next scene loads. When one life is left, a
 * rewarded-video offer pauses time until Cancel or LivesReward resumes it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;



public class GamePlay : MonoBehaviour {

	


	public List<Transform> vehicles;
	VehicleCamera vehicleCamera;
	public static VehicleControl vehicleControl;
	public Text vehicleSpeed;

	GameObject currentLevel;
	public static GamePlay Instance;
	int currentTaskIndex = 0;
	int lifeCounter;


	void Awake()
	{

		Instance = this;

		// Time.timeScale carries over between scene loads, so a pause left at 0 would otherwise
		// freeze this level.
		Time.timeScale = 1.0f;

		AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);

	}

	void Start()
	{
		Reset_all_Chances();
		// The starting lives equal the number of life icons in UIManager.
		lifeCounter = GetComponent<UIManager>().lives.Length;
		GetSelectedVehicle();
		GetSelectedLevel();
		// Static counters on other classes survive scene loads, so they are zeroed for each new
		// level.
		AllStaticZero();


		AdsPlugin.Instance.hideBannerAd();
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start,"Level_"+PlayerPrefs.GetInt("LevelID").ToString()+"_is_Started");
	}


	void Update () {
	
		// Tasks are the level's children in order. When the index reaches childCount, all of them
		// are done.
		if(currentTaskIndex < currentLevel.transform.childCount)
		{
			EnableNextTask();
			
		}
		else
		{
			Debug.Log("Objective Complete");
			PlayerPrefs.SetString("GameOver","LevelComplete");
			CallGameOver();


		}
	}

	void Reset_all_Chances()
	{
		PlayerPrefs.SetInt("ViolationChance",0);
		PlayerPrefs.SetInt("CrashChance",0);
		PlayerPrefs.SetInt("ExtraTime",0);
		PlayerPrefs.SetInt("ExtraLives",0);
		PlayerPrefs.Save();
	}

	void GetSelectedVehicle()
	{
		vehicles[PlayerPrefs.GetInt("CarID")].gameObject.SetActive(true);
		vehicleCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<VehicleCamera>();
		vehicleCamera.target = vehicles[PlayerPrefs.GetInt("CarID")];
		vehicleCamera.cameraSwitchView[0] = GameObject.Find("View2").transform;
		vehicleCamera.cameraSwitchView[1] = GameObject.Find("View3").transform;
		vehicleCamera.cameraSwitchView[2] = GameObject.Find("View1").transform;
		vehicleControl = vehicles[PlayerPrefs.GetInt("CarID")].GetComponent<VehicleControl>();
		vehicleSpeed = GameObject.Find("Speed").GetComponent<Text>();
	}
	
	
	void GetSelectedLevel()
	{
		// LevelID counts from 1, so level 1 is child 0 of Levels.
		currentLevel = GameObject.Find("Levels").transform.GetChild(PlayerPrefs.GetInt("LevelID")-1).gameObject;
		currentLevel.SetActive(true);
		currentLevel.transform.GetChild(currentTaskIndex).gameObject.SetActive(true);

	}
	
	void EnableNextTask()
	{

		// The loop runs exactly once, with i equal to currentTaskIndex.
		for(int i = currentTaskIndex; i <= currentTaskIndex; i++)
		{
			
			if(currentTaskIndex < currentLevel.transform.childCount)
			{
				// A task counts as finished once it is inactive. For example, when task 0 turns
				// off, the index becomes 1 and child 1 is enabled.
				if (!currentLevel.transform.GetChild(i).gameObject.activeSelf) 
				{
					currentTaskIndex++;
					
					if(currentTaskIndex < currentLevel.transform.childCount)
					{
						currentLevel.transform.GetChild(i+1).gameObject.SetActive(true);
						
						// The arrow targets the first child of the new task, so every task after
						// the first needs at least one child.
						Arrow.Instance.SetTarget(currentLevel.transform.GetChild(i+1).transform.GetChild(0).gameObject);
					}
					
				}
		
				
			}
			
		}
		
	}

	void CallGameOver()
	{
		
		// The result scene is the next one by build index. The GameOver string saved before this
		// call records how the level ended.
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	public void collisionOccured()
	{

		// The decrement happens inside the argument, so updateLives gets the new count; for
		// example, 3 lives become 2.
		GetComponent<UIManager>().updateLives(lifeCounter -=1);
		print ("@@@...lives "+lifeCounter);

		// Reset_all_Chances clears ExtraLives at start, and setting it here limits the offer to
		// once per level.
		if(lifeCounter == 1 && PlayerPrefs.GetInt("ExtraLives") == 0)
		{

			print ("Lives are about to end offer rewarded video to get 2 lives");

			// Game time stays stopped until Cancel or LivesReward sets it back to 1.
			Time.timeScale = 0.0f;

			if(AdsPlugin.Instance.rewardedAvailable() && PlayerPrefs.GetInt("ExtraLives") == 0)
			 {

				Rewarded_Video.Instance.setvalue(2);
				Rewarded_Video.Instance.RewardedPanel.SetActive(true);

				Rewarded_Video.Instance.RewardedPanel.transform.GetChild (0).GetComponent <Text> ().text = "Watch Video Ad To Gain Extra 2 Lives";




				PlayerPrefs.SetInt("ExtraLives",1);

			}
			else
			{

				print ("Rewarded is not loaded");
				// No offer to answer, so the game goes on.
				Time.timeScale = 1.0f;
			}
		}

		if(lifeCounter ==0)
		{
			// With no lives left, Crashed is stored as the result before the next scene loads.
			PlayerPrefs.SetString("GameOver","Crashed");
			CallGameOver();
			
		}
	}
		
	public void Cancel()
	{

		Time.timeScale = 1.0f;
		Rewarded_Video.Instance.RewardedPanel.SetActive(false);

	}

	public void LivesReward()
	{


		Rewarded_Video.Instance.RewardedPanel.SetActive(false);
		// Lives become 3 whatever the count was; icons 1 and 2 are turned back on.
		lifeCounter = 3;
		UIManager.Instance.lives[1].SetActive(true);
		UIManager.Instance.lives[2].SetActive(true);
		Time.timeScale = 1.0f;



	}

	/// <summary>
	/// Called from Start, so the warning and collision counts begin at zero for each level.
	/// </summary>
	public void AllStaticZero()
	{
		VehicleIndicator.warningAttempts = 0;
		VehicleCollision.collisionwarning = 0;
	}

	public void showPauseAd()
	{

		try
		{
			// Any exception from the ad call is caught and ignored, so a failed ad does not stop
			// the caller.
			AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
		}
		catch{

		}

	}
}
