using UnityEngine;

public class CheckPurchase : MonoBehaviour {

		public GameObject WatchBtn, SelectBtn,LockImg;

		void OnEnable()
		{
		// Unlocked only when the key exists and holds exactly 1, the value a car-unlock reward
		// stores.
		if (PlayerPrefs.HasKey ("Car_2") && PlayerPrefs.GetInt ("Car_2") == 1) { // if car is unlocked than

				SelectBtn.SetActive (true); // it will be selectable
				LockImg.SetActive (false); // lock image not shown
				WatchBtn.SetActive (false); // watch Video button won't be displayed
		} else {
				SelectBtn.SetActive (false); // Select button be hidden
				LockImg.SetActive (true); // lock image show
				// When no rewarded video is available the watch button keeps its state, which
				// OnDisable leaves hidden.
				if (AdsPlugin.Instance.rewardedAvailable ()) {
			
						WatchBtn.SetActive (true); // watch video button will be displayed
				}

		}
		}

		void OnDisable()
		{
				WatchBtn.SetActive (false);
		}

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}
}
