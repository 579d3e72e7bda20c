/*
 * Handles the driving HUD. Buttons for race, brake, clutch, gears, indicators and camera write
 * shared static state and drive RCC_CarControllerV3, while dialogs show the level objective,
 * hints, pause and control choices. On level 1 a tutorial walks through clutch, gear, camera, race
 * and indicators: it shows the first child of each named button as a marker and moves it on as
 * each step is done. An indicator left on runs a 15 second countdown that ends the level with a
 * "Violation2" game over.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared without a reference; static values outlive scene loads, which is why
    /// Start resets them.
    /// </summary>
    public static int gear = -1;
    public static float race;
    public static bool brake;
    private bool clutch;
    private bool rightIndicator;
    private bool leftIndicator;
    /// <summary>
    /// Holds "Straight", "Left" or "Right", set by the indicator buttons.
    /// </summary>
    public static string turn = "Straight";

    public GameObject pauseDialog;
    public GameObject hintDialog;
    public GameObject objectiveDialog;
    public Text objectiveDialogtext;
    public static bool cameraPressed;
    /// <summary>
    /// Per instance, so each scene load starts the level 1 tutorial again; OnRaceReleased sets it
    /// after the last step.
    /// </summary>
    private bool isTutorialComplete;
    /// <summary>
    /// Seconds left while an indicator is on; WaitForTurn counts it down, and each time an
    /// indicator is switched on it restarts at 15.
    /// </summary>
    private float turnTimer = 15;



    public GameObject[] lives;
    public List<GameObject> backViewMirrors;
    public List<GameObject> Controls;
    public List<GameObject> Vehicles;
    public static bool isTime;
    public GameObject ChangeControlButton;
    public GameObject ChangeControlPanel;


    public static UIManager Instance;

    RCC_Settings RCCSettingsInstance;
    /// <summary>
    /// Fetches RCC_Settings.Instance on first use and returns the cached reference after that.
    /// </summary>
    RCC_Settings RCCSettings
    {
        get
        {
            if (RCCSettingsInstance == null)
                RCCSettingsInstance = RCC_Settings.Instance;

            return RCCSettingsInstance;
        }
    }

    void Awake()
    {
        Instance = this;
        // Rectangle ads belong to the pause dialog; OnPause shows one and OnResume hides it.
        AdsPlugin.Instance.hideRectangleAd();
    }

    // Use this for initialization
    void Start()
    {
        // Runs before play because gear, race and the other statics may still hold values from the
        // last run of the scene.
        ResetStaticVariables();
        ShowObjective(PlayerPrefs.GetInt("LevelID"));
    }

    // Update is called once per frame
    void Update()
    {
        // Any tap or click closes the hint and the left indicator marker.
        if (Input.GetMouseButtonDown(0))
        {
            hintDialog.SetActive(false);

            if (GameObject.Find("IndicatorL"))
            {
                GameObject.Find("IndicatorL").transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        // Follows the car controller's gear every frame; OnGearPressed hands each shift to it.
        gear = RCC_CarControllerV3.Instance.currentGear;
    }

    public void OnRacePressed()
    {
        // Acceleration needs the clutch released and a gear chosen. For example, gear 3 sets race
        // 1 and gives control, gear 0 sets race -1 and takes control away, and gear -1 only shows
        // a hint.
        if(!clutch)
        {
            if (gear > 0)
            {
                race = 1;
                RCC_CarControllerV3.Instance.canControl = true;
                ChangeControlButton.SetActive(true);
                print("aaaaa");
            }
            else if (gear == 0)
            {
                race = -1;
                RCC_CarControllerV3.Instance.canControl = false;
                print("bbbbb");
            }
            else
            {
                // Hints are held back while an object named "Arrow" exists in the scene.
                if (!GameObject.Find("Arrow"))
                ShowHint("PLEASE SHIFT GEAR TO ACCELERATE.");
            }
        }
        else 
        {
            if (!GameObject.Find("Arrow"))
            ShowHint("PLEASE RELEASE CLUTCH TO ACCELERATE.");
        }
    }

    public void OnRaceReleased()
    {
        // Releasing always cuts throttle to 0, whatever the gear.
        race = 0;
        if (!isTutorialComplete && PlayerPrefs.GetInt("LevelID") == 1)
        {
            // Final tutorial step, reached after OnCamera showed the race marker: it moves the
            // marker to the left indicator and ends the tutorial.
            if (GameObject.Find("Race").transform.GetChild(0).gameObject.activeSelf)
            {
                GameObject.Find("Race").transform.GetChild(0).gameObject.SetActive(false);

                ShowHint("USE INDICATORS TO TURN LEFT OR RIGHT.");
                GameObject.Find("IndicatorL").transform.GetChild(0).gameObject.SetActive(true);

                isTutorialComplete = true;
            }
        }
    }

    public void OnBrakePressed()
    {
        brake = true;
    }

    public void OnBrakeReleased()
    {
        brake = false;
    }

    public void OnClutchClicked()
    {
        clutch = !clutch;

        if (clutch)
        {
            GameObject.Find("Clutch").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/Clutch2");

            if (!isTutorialComplete && PlayerPrefs.GetInt("LevelID") == 1)
            {
                GameObject.Find("Clutch").transform.GetChild(0).gameObject.SetActive(false);

                // Moves on to the gear step only while neither the race marker nor the camera
                // marker is showing.
                if (!GameObject.Find("Race").transform.GetChild(0).gameObject.activeSelf && !GameObject.Find("Camera").transform.GetChild(0).gameObject.activeSelf)
                {
                    ShowHint("PLEASE SHIFT GEAR.");
                    GameObject.Find("Gear").transform.GetChild(0).gameObject.SetActive(true);
                }
            }
        }
        else
        {
            GameObject.Find("Clutch").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/Clutch1");

            if (!isTutorialComplete && PlayerPrefs.GetInt("LevelID") == 1)
            {
                GameObject.Find("Clutch").transform.GetChild(0).gameObject.SetActive(false);

                // Not at the race step, so the tutorial does not move back to the camera.
                if (!GameObject.Find("Gear").transform.GetChild(0).gameObject.activeSelf && !GameObject.Find("Race").transform.GetChild(0).gameObject.activeSelf)
                {
                    ShowHint("NOW PRESS CAMERA TO SWITCH CAMERA.");
                    GameObject.Find("Camera").transform.GetChild(0).gameObject.SetActive(true);
                }
            }
        }
    }

    public void OnGearPressed(Button button)
    {
        if (clutch)
        {
            // Button names are digits. 6 becomes -1, 7 becomes 0 with the mirror and automatic
            // gearbox on, and other numbers pass through unchanged. int.Parse throws on any
            // non-numeric name.
            int newgear = int.Parse(button.name);
            // The mirror goes off on every shift, and only reverse turns it back on.
            showBackViewMirror(false);

            if (newgear != 7)
                RCC_Settings.Instance.useAutomaticGear = false;

            if (newgear == 7)
            {
                newgear = 0;
                showBackViewMirror(true);
                print("reversed,,,");
                RCC_Settings.Instance.useAutomaticGear = true;
            }
            else if (newgear == 6)
            {
                newgear = -1;
                // Choosing 6 calls GearShiftUp(-1) here; the comparison below calls it again only
                // if the stored gear was not already -1.
                RCC_CarControllerV3.Instance.GearShiftUp(-1);
            }


            // Both directions send the new gear to the controller, while an equal gear is only
            // stored. Example: with gear 2, button "4" calls GearShiftUp(4).
            if (newgear > gear)
            {
                gear = newgear;
                RCC_CarControllerV3.Instance.GearShiftUp(newgear);
            }
            else if (newgear < gear)
            {
                gear = newgear;
                RCC_CarControllerV3.Instance.GearShiftUp(newgear);
            }
            else
            {
                gear = newgear;
            }
            GameObject.Find(button.name).GetComponent<Image>().color = Color.white;
            // The pressed gear turns white, and each other "Gear" object from 1 to 7 whose number
            // isn't in the button name is made transparent.
            for (int i = 1; i <= 7; i++)
            {
                if (button.name.Contains(i.ToString()))
                    continue;

                GameObject.Find("Gear" + i.ToString()).GetComponent<Image>().color = new Color(0, 0, 0, 0);
            }

            // Tutorial...
            if (!isTutorialComplete && PlayerPrefs.GetInt("LevelID") == 1)
            {
                GameObject.Find("Gear").transform.GetChild(0).gameObject.SetActive(false);

                ShowHint("NOW PRESS CAMERA TO SWITCH CAMERA.");
                GameObject.Find("Camera").transform.GetChild(0).gameObject.SetActive(true);
            }

            // Each shift releases the clutch, so the next shift needs another clutch press.
            clutch = !clutch;
            GameObject.Find("Clutch").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/Clutch1");
        }
        else 
        {
            if (!GameObject.Find("Arrow"))
                ShowHint("PLEASE PRESS CLUTCH TO SWITCH GEAR.");
        }
    }

    public void OnRightIndicatorClicked()
    {
        rightIndicator = !rightIndicator;

        // Left and right are exclusive: switching one on turns the other off and cancels its
        // repeating calls before they are started again.
        if (rightIndicator)
        {
            turn = "Right";
            GameObject.Find("IndicatorR").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/RightIndicator2");
            GameObject.Find("IndicatorLights").transform.GetChild(1).gameObject.SetActive(true);

            if (leftIndicator)
            {
                GameObject.Find("IndicatorL").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/LeftIndicator1");
                GameObject.Find("IndicatorLights").transform.GetChild(0).gameObject.SetActive(false);

                leftIndicator = !leftIndicator;

                CancelInvoke("WaitForTurn");
                CancelInvoke("IndicatorAnimation");
            }

            // Restarts the 15 second limit, with the first tick after 1 second, and blinks the
            // light every half second.
            turnTimer = 15;
            InvokeRepeating("WaitForTurn", 1, 1);
            InvokeRepeating("IndicatorAnimation", 0, 0.5f);
        }
        else
        {
            // Switching off stops both the countdown and the blinking.
            turn = "Straight";
            GameObject.Find("IndicatorR").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/RightIndicator1");
            GameObject.Find("IndicatorLights").transform.GetChild(1).gameObject.SetActive(false);

            CancelInvoke("WaitForTurn");
            CancelInvoke("IndicatorAnimation");
        }
    }

    public void OnLeftIndicatorClicked()
    {
        leftIndicator = !leftIndicator;

        // Same as OnRightIndicatorClicked, with child 0 of IndicatorLights as the left light.
        if (leftIndicator)
        {
            turn = "Left";
            GameObject.Find("IndicatorL").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/LeftIndicator2");
            GameObject.Find("IndicatorLights").transform.GetChild(0).gameObject.SetActive(true);

            if (rightIndicator)
            {
                GameObject.Find("IndicatorR").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/RightIndicator1");
                GameObject.Find("IndicatorLights").transform.GetChild(1).gameObject.SetActive(false);

                rightIndicator = !rightIndicator;

                CancelInvoke("WaitForTurn");
                CancelInvoke("IndicatorAnimation");
            }

            turnTimer = 15;
            InvokeRepeating("WaitForTurn", 1, 1);
            InvokeRepeating("IndicatorAnimation", 0, 0.5f);
        }
        else
        {
            turn = "Straight";
            GameObject.Find("IndicatorL").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/LeftIndicator1");
            GameObject.Find("IndicatorLights").transform.GetChild(0).gameObject.SetActive(false);

            CancelInvoke("WaitForTurn");
            CancelInvoke("IndicatorAnimation");
        }
    }

    void WaitForTurn()
    {
        turnTimer--;

        // Example: after 15 one-second ticks with the indicator still on, the level ends with
        // "GameOver" set to "Violation2" and the next scene is loaded.
        if (turnTimer == 0)
        {
            CancelInvoke("WaitForTurn");
            PlayerPrefs.SetString("GameOver", "Violation2");
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    public void OnPause()
    {
        pauseDialog.SetActive(true);

        AdsPlugin.Instance.showRectangleAd();
        // Time.timeScale 0 freezes time-based play until OnResume, OnHome or OnRestart sets it
        // back to 1.
        Time.timeScale = 0; 
    }

    public void OnCamera()
    {
        cameraPressed = true;

        // Third tutorial step, shown after a gear shift or a clutch release: it moves the marker
        // from Camera to Race.
        if (!isTutorialComplete && PlayerPrefs.GetInt("LevelID") == 1)
        {
            if (GameObject.Find("Camera").transform.GetChild(0).gameObject.activeSelf)
            {
                GameObject.Find("Camera").transform.GetChild(0).gameObject.SetActive(false);

                ShowHint("NOW PRESS RACE AND USE TILT TO STEER.");
                GameObject.Find("Race").transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }

    public void OnHome()
    {
        Application.LoadLevel("MainMenu");
        // Time.timeScale is global and would otherwise stay 0 after a pause, so it is reset here
        // as well.
        Time.timeScale = 1;
    }

    public void OnResume()
    {
        pauseDialog.SetActive(false);

        AdsPlugin.Instance.hideRectangleAd();

        Time.timeScale = 1;
    }

    public void OnRestart()
    {
        Application.LoadLevel(Application.loadedLevel);
        Time.timeScale = 1;
    }

    void ShowObjective(int levelID)
    {
        // IDs outside 1–10 leave the text as it was set in the scene.
        switch (levelID)
        {
            case 1:
                objectiveDialogtext.text = "DRIVE CAR TO THE PARKING SPOT WHILE FOLLOWING ALL TRAFFIC LAWS.";
                break;
            case 2:
                objectiveDialogtext.text = "DRIVE CAR TO RESTAURANT AND THEN DRIVE TO PARKING SPOT.";
                break;
            case 3:
                objectiveDialogtext.text = "DRIVE CAR TO REPAIR SHOP AND THEN DRIVE TO PARKING SPOT.";
                break;
            case 4:
                objectiveDialogtext.text = "DRIVE CAR TO REFUEL STATION AND THEN DRIVE TO OFFICE BUILDING.";
                break;
            case 5:
                objectiveDialogtext.text = "DRIVE CAR TO SHOPPING MALL AND THEN DRIVE TO PARKING SPOT.";
                break;
            case 6:
                objectiveDialogtext.text = "DRIVE CAR TO RESTAURANT, THEN DRIVE TO OFFICE BUILDING AND THEN DRIVE TO PARKING SPOT.";
                break;
            case 7:
                objectiveDialogtext.text = "DRIVE CAR TO REFUEL STATION, THEN DRIVE TO SHOPPING MALL AND THEN PARK AT PARKING SPOT.";
                break;
            case 8:
                objectiveDialogtext.text = "DRIVE CAR TO REPAIR SHOP, THEN DRIVE TO OFFICE BUILDING AND THEN DRIVE TO REPAIR SHOP AGAIN.";
                break;
            case 9:
                objectiveDialogtext.text = "DRIVE CAR TO SHOPPING MALL, THEN DRIVE TO REFUEL STATION AND THEN DRIVE TO PARKING SPOT.";
                break;
            case 10:
                objectiveDialogtext.text = "DRIVE TO OFFICE BUILDING, THEN DRIVE TO REFUEL STATION, THEN DRIVE TO REPAIR SHOP. AND THEN PARK AT PARKING SPOT.";
                break;
        }
    }

    public void OnObjectiveOK()
    {
        // isTime is set true only here and reset in ResetStaticVariables.
        isTime = true;
        objectiveDialog.SetActive(false);



        // Enables Canvas children 1 to 4, so the Canvas needs at least five children.
        for (int i = 1; i <= 4; i++)
        {
            GameObject.Find("Canvas").transform.GetChild(i).gameObject.SetActive(true);
        }

        // First tutorial step: the clutch marker.
        if (!isTutorialComplete && PlayerPrefs.GetInt("LevelID") == 1)
        {
            ShowHint("PLEASE PRESS CLUTCH.");

            GameObject.Find("Clutch").transform.GetChild(0).gameObject.SetActive(true);
        }

        for (int i = 0; i < Controls.Count; i++)
        {
            Controls[i].SetActive(true);
        }
    }

    void ShowHint(string hintText)
    {
        hintDialog.SetActive(true);
        hintDialog.transform.GetChild(0).GetComponent<Text>().text = hintText;
    }

    public void OnHintOK()
    {
        // Hides whatever object holds the "OK" button, along with the left indicator marker.
        GameObject.Find("OK").transform.parent.gameObject.SetActive(false);
        GameObject.Find("IndicatorL").transform.GetChild(0).gameObject.SetActive(false);
    }

    void ResetStaticVariables()
    {
        race = 0;
        brake = false;
        gear = -1;
        turn = "Straight";
        cameraPressed = false;
        isTime = false;
    }

    void IndicatorAnimation()
    {
        if (leftIndicator)
        {
            // Flipping every half second gives a one second blink cycle.
            GameObject.Find("IndicatorLights").transform.GetChild(0).gameObject.SetActive(!GameObject.Find("IndicatorLights").transform.GetChild(0).gameObject.activeSelf);
        }

        if (rightIndicator)
        {
            GameObject.Find("IndicatorLights").transform.GetChild(1).gameObject.SetActive(!GameObject.Find("IndicatorLights").transform.GetChild(1).gameObject.activeSelf);
        }
    }

    public void updateLives(int liv)
    {
        // liv indexes lives directly, so it must be within the array.
        lives[liv].SetActive(false);
    }


    void showBackViewMirror(bool enable)
    {
        // The "CarID" pref picks the mirror, so it must be a valid index into backViewMirrors.
        backViewMirrors[PlayerPrefs.GetInt("CarID")].SetActive(enable);
    }


    public void Steering_Wheel_control() 
    {
        // Each control choice switches RCC's mobile input and closes the choice panel;
        // ChangeControlButton itself appears on the first forward race press.
        RCC.SetMobileController(RCC_Settings.MobileController.SteeringWheel);
        ChangeControlPanel.SetActive(false);
    }
    public void Touch_screen_control()
    {
        RCC.SetMobileController(RCC_Settings.MobileController.TouchScreen);
        ChangeControlPanel.SetActive(false);
    }
    public void gyro_control()
    {
        RCC.SetMobileController(RCC_Settings.MobileController.Gyro);
        ChangeControlPanel.SetActive(false);
    }
}
