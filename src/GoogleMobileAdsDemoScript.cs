/*
 * Grants in-game rewards when the ads plugin reports a finished rewarded video, and draws a test
 * panel of ad buttons with a frame-rate readout. CompleteReward is subscribed to AdsPlugin's
 * completion event while the component is enabled and picks the reward from Rewarded_Video's
 * rewardvalue. Update keeps a smoothed frame time, which OnGUI turns into an fps label. OnGUI also
 * lays out banner, rectangle, rewarded-video and interstitial buttons in two screen-relative
 * columns, each forwarding to AdsPlugin. A static OutputMessage setter lets other code put status
 * text on the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public void CompleteReward()
	{
			// A rewardvalue outside 1 to 5 matches no case, so nothing is granted, but the
			// completion is still logged below.
			switch(Rewarded_Video.Instance.rewardvalue)
			{
		case 1 :
				print ("Time reward given...");
				TimeController.Instance.TimeReward (); // time reward given...
				break;
		case 2 :
				print ("Life reward given...");
				GamePlay.Instance.LivesReward();  // life reward given...
				break;
		case 3 :
				print ("crash reward given ...");
				VehicleCollision.Instance.CrashReward();  // crash reward given...
				break;
		case 4:
				print ("violation reward given...");
				VehicleIndicator.Instance.ViolationReward();  // violation reward given ...
				break;
		case 5 :
				print ("car unlock...");
				// The unlock is saved under the Car_2 key before CarSelection is told.
				// CheckPurchase reads the same key to decide whether to show the Select button or
				// the lock.
				PlayerPrefs.SetInt ("Car_2",1); // Unlock Car
				CarSelection.Instance.UnlockCar ();
				break;
			}
		
		Debug.Log ("Complete Reward");
	}
	void OnEnable ()  // Delegate and Events used...
	{
		// Pairing this += with the -= in OnDisable stops a disabled component from granting
		// rewards and keeps AdsPlugin from holding on to it.
		AdsPlugin.Instance.onCompleteRewardedVideo += CompleteReward; 
	}

	void OnDisable()
	{
		AdsPlugin.Instance.onCompleteRewardedVideo -= CompleteReward;
	}
		#region Private members

		/// <summary>
		/// Write-only; OnGUI draws the value every frame at the bottom of the right column.
		/// </summary>
		public static string OutputMessage {
			set { outputMessage = value; }
		}

		private static string outputMessage = string.Empty;

		#endregion
		float deltaTime = 0.0f;

		public void Start() {

		}

		public void Update() {
			// Exponential moving average: each frame moves the stored value 10% toward the latest
			// frame time. For example, 0.020 followed by a 0.030 frame gives 0.021.
			deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		}

		public void OnGUI() {
			GUIStyle style = new GUIStyle();

			Rect rect = new Rect(0, 0, Screen.width, Screen.height);
			style.alignment = TextAnchor.UpperRight;
			// The font scales with screen height: 6% of a 1080-pixel screen is 64.8, which the
			// cast truncates to 64.
			style.fontSize = (int)(Screen.height * 0.06);
			style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);
			// This uses the smoothed frame time, so a steady 0.02 s gives 50; the format string
			// drops all decimals.
			float fps = 1.0f / deltaTime;
			string text = string.Format("{0:0.} fps", fps);
			GUI.Label(rect, text, style);

			GUI.skin.button.fontSize = (int)(0.035f * Screen.width);
			
			/// BANNER AD...
			float buttonWidth = 0.35f * Screen.width;
			// Every button is sized and placed as a fraction of the screen, so the layout scales.
			// Rows step down by 7.5% of the height, starting at 5%.
			float buttonHeight = 0.05f * Screen.height;
			float columnOne = 0.1f * Screen.width;
			float columnTwo = 0.55f * Screen.width;
			
			Rect requestBannerAd = new Rect (columnOne, 0.05f * Screen.height, buttonWidth, buttonHeight);
			if (GUI.Button (requestBannerAd, "Request\nBanner")) {
				AdsPlugin.Instance.requestBannerAd ();
			}
			
			Rect hideBannerAd = new Rect (columnOne, 0.125f * Screen.height, buttonWidth, buttonHeight);
			if (GUI.Button (hideBannerAd, "Hide\nBanner")) {
				AdsPlugin.Instance.hideBannerAd ();
			}
			
			Rect showBannerAd = new Rect (columnOne, 0.2f * Screen.height, buttonWidth, buttonHeight);
			if (GUI.Button (showBannerAd, "Show\nBanner")) {
				AdsPlugin.Instance.showBannerAd ();
			}
			
			Rect destroyBannerAd = new Rect (columnOne, 0.275f * Screen.height, buttonWidth, buttonHeight);
			if (GUI.Button (destroyBannerAd, "Destroy\nBanner")) {
				AdsPlugin.Instance.destroyBannerAd ();
			}
			
			/// RECTANGLE AD...
			Rect requestRectangleAd = new Rect (columnOne, 0.35f * Screen.height, buttonWidth, buttonHeight);
			if (GUI.Button (requestRectangleAd, "Request\nRectangleAd")) {
			// Unlike the other requests, the rectangle ad is placed at a fixed bottom-right
			// position.
			AdsPlugin.Instance.requestRectangleAd (GoogleMobileAds.Api.AdPosition.BottomRight);
			}
			
			Rect showRectangleAd = new Rect (columnOne, 0.425f * Screen.height, buttonWidth, buttonHeight);
			if (GUI.Button (showRectangleAd, "Show\nRectangleAd")) {
			AdsPlugin.Instance.showRectangleAd ();
			}
			
			Rect hideRectangleAd = new Rect (columnOne, 0.5f * Screen.height, buttonWidth, buttonHeight);
			if (GUI.Button (hideRectangleAd, "Hide\nRectangeleAd")) {
			AdsPlugin.Instance.hideRectangleAd ();
			}
			
			Rect destroyRectangleAd = new Rect (columnOne, 0.575f * Screen.height, buttonWidth, buttonHeight);
			if (GUI.Button (destroyRectangleAd, "Destroy\nRectangeleAd")) {
			AdsPlugin.Instance.destroyRectangleAd ();
			}
			/// RECTANGLE AD...
			
			/// REWARDED VIDEO...
			Rect requestRewardedVideo = new Rect (columnTwo, 0.05f * Screen.height, buttonWidth, buttonHeight);
			if (GUI.Button (requestRewardedVideo, "Request\nRewarded Video")) {
				// The rewarded-video and interstitial calls take their ad unit IDs from
				// MediationSettings rather than from AdsPlugin.
				AdsPlugin.Instance.requestRewardedVideo (MediationSettings.rewardedAdUnitId);
			}
			
			Rect showRewardedVideo = new Rect (columnTwo, 0.125f * Screen.height, buttonWidth, buttonHeight);
			if (GUI.Button (showRewardedVideo, "Show\nRewarded Video")) {
				AdsPlugin.Instance.showRewardedVideo ();
			}
			/// REWARDED VIDEO...
			
			Rect requestInterstitalAd = new Rect (columnTwo, 0.2f * Screen.height, buttonWidth, buttonHeight);
			if (GUI.Button (requestInterstitalAd, "Request\nInterstitial")) {
				AdsPlugin.Instance.requestInterstitialAd (MediationSettings.interOnSelectionAdUnitId);
			}

			Rect showInterstitalAd = new Rect (columnTwo, 0.275f * Screen.height, buttonWidth, buttonHeight);
			if (GUI.Button (showInterstitalAd, "Show\nInterstitial")) {
				// Show and destroy reuse the interstitial unit ID from the request, so all three
				// buttons act on the same ad unit.
				AdsPlugin.Instance.showInterstitialAd (MediationSettings.interOnSelectionAdUnitId);
			}

			Rect destroyInterstitalAd = new Rect (columnTwo, 0.35f * Screen.height, buttonWidth, buttonHeight);
			if (GUI.Button (destroyInterstitalAd, "Destroy\nInterstitial")) {
				AdsPlugin.Instance.destroyInterstitialAd (MediationSettings.interOnSelectionAdUnitId);
			}

			/// GUI status text...
			Rect statusTextRect = new Rect (columnTwo, 0.925f * Screen.height, buttonWidth, 0.05f * Screen.height);
			// Shows whatever was last assigned through OutputMessage, and stays empty until then.
			GUI.Label(statusTextRect, outputMessage);
		}
	}
