/*
 * Drives the rewarded-video panel: it opens the panel with a message, shows the ad when one is
 * loaded, and grants the reward chosen earlier through setvalue once the ads code reports a
 * completed view. The reward number picks both the grant in SetReward and the decline path in
 * Cancel: 1 time, 2 lives, 3 crash, 4 violation, 5 car, 6 counted full unlock, 7 all cars. It
 * listens for completion only while enabled. It requests a new video on start, and again when the
 * panel opens with nothing loaded or after a video is shown.
 */
using UnityEngine;
using UnityEngine.UI;


public class Rewarded_Video : MonoBehaviour {

    public static Rewarded_Video Instance;
    /// <summary>
    /// Selects the branch in SetReward (1 to 7) and in Cancel (1 to 4); any other value matches no
    /// case.
    /// </summary>
    public int rewardvalue;

    public GameObject RewardedPanel;

    [Space(20)]
    [Header("For Car Selection")]
    public Text RewardedMsg;
    public Text Counter;
    int VidCount;
    public GameObject VidBtn;

    [Header("VideoPanel")]
    public GameObject Panel;
   
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
    }
    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means a disabled panel never receives
        // the shared completion callback.
        AdsPlugin.Instance.onCompleteRewardedVideo += SetReward;
    }

    private void OnDisable()
    {
        AdsPlugin.Instance.onCompleteRewardedVideo -= SetReward;

    }
    void Update()
    {
        // The counter is refreshed each frame, but only while a car selection screen exists.
        if (CarSelection.Instance)
        {
            Counter.text = PlayerPrefs.GetInt("AllVidCount").ToString() + "/5";
        }
    }
    public void SetReward()
    {
        switch (rewardvalue)
        {
            case 1:
                print("Time reward given...");
                TimeController.Instance.TimeReward();
                break;
            case 2:
                print("Life reward given...");
                GamePlay.Instance.LivesReward();
                break;
            case 3:
                print("crash reward given ...");
                VehicleCollision.Instance.CrashReward();
                break;
            case 4:
                print("violation reward given...");
                VehicleIndicator.Instance.ViolationReward();
                break;
            case 5:
                print("car unlock...");
                PlayerPrefs.SetInt("Car_2", 1);
                CarSelection.Instance.UnlockCar();                   
                break;
            case 6:
                print("Unlock All things");
                // Each video adds one to a saved count, up to 5. The full game unlocks when the count
                // is 5 on the car selection screen, e.g. the fifth video turns 4 into 5.
                if (PlayerPrefs.GetInt("AllVidCount", 0) < 5)
                {
                    PlayerPrefs.SetInt("AllVidCount", PlayerPrefs.GetInt("AllVidCount", 0) + 1);
                }
                Counter.text = PlayerPrefs.GetInt("AllVidCount").ToString() + "/5";
                if (CarSelection.Instance && PlayerPrefs.GetInt("AllVidCount", 0) == 5)
                {
                    CarSelection.Instance.UnlockFullGame();
                    // Both panels close only after the fifth video; earlier videos leave them open
                    // so the player can watch again.
                    RewardedPanel.SetActive(false);
                    Panel.SetActive(false);
                }
                break;
            case 7:
                print("Unlock Cars Scnerio");
                CarSelection.Instance.UnLockAllCars();
                RewardedPanel.SetActive(false);
                Panel.SetActive(false);
                break;
    
        }    
    }

    public void OpenPanel(string Msg)
    {
        // With no video loaded, the panel still opens with an apology, hides the watch button and
        // starts a new request; with one loaded, the watch button shows.
        if (AdsPlugin.Instance.rewardedAvailable())
        {
            RewardedPanel.SetActive(true);            
            RewardedMsg.text = Msg;            
            VidBtn.SetActive(true);
        }
        else
        {          
            RewardedPanel.SetActive(true);
            AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
            RewardedMsg.text = "Sorry Video Ad Is Not Available..";
            VidBtn.SetActive(false);
        }
    }

    /// <summary>
    /// The availability check means the button does nothing when no video is loaded.
    /// </summary>
    public void WatchVideo()
    {
        if (AdsPlugin.Instance.rewardedAvailable())
        {
            AdsPlugin.Instance.showRewardedVideo();
            AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
        }
    }
    public void SetMsg(string Msg)
    {
        RewardedMsg.text = Msg;
    }

    /// <summary>
    /// Callers set this before the panel opens, so the later completion or cancel knows which case
    /// applies; TimeController passes 1.
    /// </summary>
    public void setvalue(int value)
    {
        rewardvalue = value;
    }

    /// <summary>
    /// Handles declining the offer. Values 1 to 4 hand control back to the matching gameplay
    /// script; 5 to 7 do nothing here.
    /// </summary>
    public void Cancel()
    {
        switch (rewardvalue)
        {
            case 1:
                print("Time Scnerio...");
                TimeController.Instance.Cancel();
                break;
            case 2:
                print("Life Scnerio...");
                GamePlay.Instance.Cancel();
                break;
            case 3:
                print("Life Scnerio...");
                VehicleCollision.Instance.Cancel();
                break;
            case 4:
                print("Life Scnerio...");
                VehicleIndicator.Instance.cancel();
                break ;
        }
    }
}
