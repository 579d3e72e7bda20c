/*
 * Runs a car selection screen. One car from AllCars is shown and spun at a time, and Next and
 * Previous step through the list. A PlayerPrefs key named after each car object decides whether
 * the lock image or the select button shows. Start applies saved purchases, while the unlock
 * methods write those keys and hide the purchase buttons. OnSelect saves the chosen index as CarID
 * and loads the next scene, where GamePlay reads it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CarSelection : MonoBehaviour {


	public List<GameObject> AllCars;
	public float carRotationSpeed = 90f;
	int carID = 0;

	[Space(20)]
	public GameObject LockImg;
	public GameObject SlctBtn;
	public GameObject Unlock_allCars_Btn;
	public static CarSelection Instance;
	public GameObject Unlock_All_GameBtn;


	[Space(20)]
	public GameObject WatchVid_btn;

	private void Awake()
	{
		Instance = this;

		AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);

	}
	// Use this for initialization
	void Start () {


		//if full game purchased
		if (PlayerPrefs.HasKey("AllGame") && PlayerPrefs.GetInt("AllGame") == 1) 
		{

			UnLockAllCars();
			Unlock_All_GameBtn.SetActive(false);


		}

		// This is written after the AllGame check on every start, so index 0 counts as unlocked in
		// the checks Next and Previous make.
		PlayerPrefs.SetInt(AllCars[0].name, 1);	//Making first car always unlock.


		//If all cars are purchased
		if (PlayerPrefs.HasKey("AllCarsPurchased") && PlayerPrefs.GetInt("AllCarsPurchased") == 1) 
		{

			Unlock_allCars_Btn.SetActive(false);
			UnLockAllCars();

		}


		// The watch-video button stays visible unless the Car_2 key holds exactly 1.
		if (PlayerPrefs.HasKey("Car_2") && PlayerPrefs.GetInt("Car_2") == 1) 
		{

			WatchVid_btn.SetActive(false);
		}

		
	}
	
	// Update is called once per frame
	void Update () {



		RotateCar();

	}

	void RotateCar()
	{
		AllCars[carID].transform.Rotate(0f, Time.deltaTime  * carRotationSpeed, 0f);
		
	}

	public void Next()
	{
		// Index 4 is the upper bound here, whatever AllCars.Count is, so pressing Next there
		// changes nothing.
		if(carID == 4)
		{
			return;
		}
		else
		{
			carID++;
		}
		// Only the car at carID stays active, so RotateCar spins the one that can be seen.
		for (int i = 0; i < AllCars.Count; i++) 
		{
			if(i == carID)
			{
				AllCars[i].SetActive(true);	
			}
			else
			{
				AllCars[i].SetActive(false);
			}
		}

		// A car counts as unlocked only when its name key holds 1. A missing key or any other
		// value shows the lock.
		if(PlayerPrefs.HasKey(AllCars[carID].name) && PlayerPrefs.GetInt(AllCars[carID].name) == 1)
		{
			LockImg.SetActive(false);
			SlctBtn.SetActive(true);
		}
		else
		{
			SlctBtn.SetActive(false);
			LockImg.SetActive(true);
		}
	}
	public void Previous()
	{
		// Previous stops at the first car, so carID never goes below 0.
		if(carID == 0)
		{
			return;
		}
		else
		{
			carID--;
		}

		for (int i = 0; i < AllCars.Count; i++) 
		{
			if(i == carID)
			{
				AllCars[i].SetActive(true);	
			}
			else
			{
				AllCars[i].SetActive(false);
			}
		}
		if(PlayerPrefs.HasKey(AllCars[carID].name) && PlayerPrefs.GetInt(AllCars[carID].name) == 1)
		{
			LockImg.SetActive(false);
			SlctBtn.SetActive(true);
		}
		else
		{
			SlctBtn.SetActive(false);
			LockImg.SetActive(true);
		}
	}


	/// <summary>
	/// Only the UI changes here. No PlayerPrefs key is written, so Next or Previous will show the
	/// lock again unless the car's key is set somewhere else.
	/// </summary>
	public void UnlockCar()
	{


		LockImg.SetActive(false);
			SlctBtn.SetActive(true);
		WatchVid_btn.SetActive(false);

	}

	public void OnBack()
	{

		// Goes back one scene by build index, so the scene before this screen in build order is
		// the one that loads.
		Application.LoadLevel(Application.loadedLevel - 1);

	}

	public void OnSelect()
	{


		// GamePlay uses this value as an index into its own vehicles list, so both lists must keep
		// the same order.
		PlayerPrefs.SetInt("CarID",carID);
		print(PlayerPrefs.GetInt("CarID") + " Car");
		Application.LoadLevel(Application.loadedLevel + 1);


	}


	public void UnLockAllCars()
	{

		for (int i = 0; i < AllCars.Count; i++) 
		{
			PlayerPrefs.SetInt(AllCars[i].name, 1);
		}

		// Start reads this key, so on later visits the all-cars button is hidden and every car is
		// unlocked again.
		PlayerPrefs.SetInt("AllCarsPurchased",1);

		LockImg.SetActive(false);
		SlctBtn.SetActive(true);
		Unlock_allCars_Btn.SetActive(false);
		WatchVid_btn.SetActive(false);
		PlayerPrefs.Save ();

	}


	public void UnlockFullGame()
	{



		UnLockAllCars();

		// The full game also stores removeads and AllGame; Start checks AllGame to repeat the
		// unlock.
		PlayerPrefs.SetInt("removeads",1);
		PlayerPrefs.SetInt("AllGame",1);

		Unlock_All_GameBtn.SetActive(false);


	}

}
