// The host's part of the scene files: each scene of the build order (and the ad test screen) built in code with
// the objects, components, inspector values and button bindings the scripts look up. No game rule is here.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static class Scenes
{
    /// <summary>
    /// Each scene name is bound to the method that builds that scene's objects. AdsDemo is the only
    /// one passed false as the third argument.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("MainMenu", BuildMainMenu);
        Engine.AddScene("LevelSelection", BuildLevelSelection);
        Engine.AddScene("CarSelection", BuildCarSelection);
        Engine.AddScene("GamePlay", BuildGamePlay);
        Engine.AddScene("GameOver", BuildGameOver);
        Engine.AddScene("AdsDemo", BuildAdsDemo, false);
    }

    /// <summary>
    /// Parenting comes before SetActive, so the object already has its place in the hierarchy when
    /// its active flag changes. With no parent it stays a root object, and an active request
    /// changes nothing because new objects start active.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>A UI object with an Image.</summary>
    static GameObject Ui(string name, GameObject parent = null, bool active = true)
    {
        // Listing RectTransform makes the GameObject constructor use a RectTransform as the
        // object's transform instead of attaching it as a second component. The Image is attached
        // after it.
        return Obj(name, parent, "Untagged", active, typeof(RectTransform), typeof(Image));
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        // The Text is added after the object is made and has no Image beside it, so Look prints
        // the label with its text.
        Text label = Obj(name, parent, "Untagged", true, typeof(RectTransform)).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Listeners are added in the order given and onClick runs them in that order, so a button
    /// built with two calls, such as WatchVideo, runs setvalue before OpenPanel.
    /// </summary>
    static Button Btn(string name, GameObject parent, params UnityAction[] onClick)
    {
        Button button = Ui(name, parent).AddComponent<Button>();
        foreach (UnityAction call in onClick) button.onClick.AddListener(call);
        return button;
    }

    /// <summary>
    /// Turns an already built object off and returns the same object, so it can wrap
    /// Btn(...).gameObject inside an assignment.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>A hold button: pointer down and up.</summary>
    static GameObject Hold(string name, GameObject parent, UnityAction down, UnityAction up)
    {
        GameObject go = Ui(name, parent);
        // One EventTrigger holds two entries: PointerDown calls down and PointerUp calls up. The
        // down and up commands find them by eventID and take the first match for each type.
        EventTrigger trigger = go.AddComponent<EventTrigger>();
        foreach (EventTriggerType type in new[] { EventTriggerType.PointerDown, EventTriggerType.PointerUp })
        {
            EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
            entry.callback.AddListener(type == EventTriggerType.PointerDown ? down : up);
            trigger.triggers.Add(entry);
        }
        return go;
    }

    /// <summary>The tutorial pointer, child 0 of a control.</summary>
    static void Pointer(GameObject control)
    {
        // Built inactive and added as a child of the control. It is child 0 only because each call
        // wraps a control created on the same line, before that control has any other child.
        Ui("Pointer", control, false);
    }

    static List<GameObject> Cars(bool firstActive)
    {
        List<GameObject> cars = new List<GameObject>();
        // Builds five root objects, Car_1 to Car_5, tagged car. With firstActive only Car_1 starts
        // active; otherwise all five start inactive.
        for (int i = 1; i <= 5; i++) cars.Add(Obj("Car_" + i, null, "car", firstActive && i == 1));
        return cars;
    }

    static void BuildMainMenu()
    {
        Obj("AdsPlugin").AddComponent<AdsPlugin>();
        Obj("Analytics").AddComponent<Analytics_Handler>();
        InAppPurchase store = Obj("InAppPurchase").AddComponent<InAppPurchase>();
        MainMenu menu = Obj("MainMenu").AddComponent<MainMenu>();
        Btn("Play", null, menu.OnPlay);
        Btn("MoreApps", null, menu.OnMoreApps);
        // The button closures capture store, so each purchase button calls buyProduct on this
        // scene's InAppPurchase with its own product name.
        menu.removeads = Btn("RemoveAds", null, () => store.buyProduct("removeads")).gameObject;
        menu.UnlockBtn = Btn("UnlockGame", null, () => store.buyProduct("allgame")).gameObject;
        GameObject privacy = Ui("Privacy");
        privacy.AddComponent<TextPic>().text = "<a href=privacy>Privacy Policy</a>";
        // The hyperlinkName matches the href value in the TextPic text, which ties the link in the
        // text to this detail entry.
        privacy.AddComponent<HrefManager>().hyperLinkDetails.Add(new HyperLinkDetails { hyperlinkName = "privacy", hyperlinkURL = "https://example.com/privacy" });
        menu.exitDialog = Ui("ExitDialog", null, false);
        // The Ok button calls Ok on the exit dialog's own ScreenHandler, whose values list is
        // filled here.
        ScreenHandler screen = menu.exitDialog.AddComponent<ScreenHandler>();
        screen.values = new List<string> { "UI_Navigation:Exit_Dialog_Opened", "UI_Navigation:Exit_Dialog_Closed" };
        Btn("Ok", menu.exitDialog, screen.Ok);
        Btn("Yes", menu.exitDialog, menu.OnYes);
        Btn("No", menu.exitDialog, menu.OnNo);
    }

    static void BuildLevelSelection()
    {
        LevelSelection levels = Obj("LevelSelection").AddComponent<LevelSelection>();
        InAppPurchase store = Obj("InAppPurchase").AddComponent<InAppPurchase>();
        for (int i = 1; i <= 10; i++)
        {
            Button level = Btn(i.ToString(), null);
            // level is declared inside the loop, so each closure keeps its own button: clicking
            // "3" passes the button named 3, not the last one built.
            level.onClick.AddListener(() => levels.SelectLevel(level));
            // Each level button gets a Lock child with an Image.
            Ui("Lock", level.gameObject);
        }
        Ui("Image");
        Btn("Back", null, levels.OnBack);
        Btn("Select", null, levels.OnSelect);
        levels.UnlockallLevel_Btn = Btn("UnlockAllLevels", null, () => store.buyProduct("unlockalllevels")).gameObject;
        levels.Unlock_All_GameBtn = Btn("UnlockGame", null, () => store.buyProduct("allgame")).gameObject;
    }

    static void BuildCarSelection()
    {
        List<GameObject> cars = Cars(true);
        GameObject screen = Obj("CarSelection");
        CarSelection selection = screen.AddComponent<CarSelection>();
        Rewarded_Video video = screen.AddComponent<Rewarded_Video>();
        selection.AllCars = cars;
        Btn("Next", null, selection.Next);
        Btn("Previous", null, selection.Previous);
        selection.SlctBtn = Btn("Select", null, selection.OnSelect).gameObject;
        selection.LockImg = Ui("Lock", null, false);
        Btn("Back", null, selection.OnBack);
        // The WatchVideo button is built and then turned off by Hidden. Its closures run setvalue
        // before OpenPanel, and so do those of the two offer buttons under the Offers panel.
        selection.WatchVid_btn = Hidden(Btn("WatchVideo", null, () => video.setvalue(5), () => video.OpenPanel("Watch A Video To Unlock This Car")).gameObject);
        video.Panel = Ui("Offers");
        selection.Unlock_allCars_Btn = Btn("UnlockAllCars", video.Panel, () => video.setvalue(7), () => video.OpenPanel("Watch A Video To Unlock All Cars")).gameObject;
        selection.Unlock_All_GameBtn = Btn("UnlockGame", video.Panel, () => video.setvalue(6), () => video.OpenPanel("Watch 5 Videos To Unlock The Full Game")).gameObject;
        // The chained assignment makes the local panel and video.RewardedPanel the same object,
        // and the Close closure turns that object off.
        GameObject panel = video.RewardedPanel = Ui("RewardedPanel", null, false);
        video.RewardedMsg = Label("Message", panel);
        video.Counter = Label("Counter", panel);
        video.VidBtn = Btn("Watch", panel, video.WatchVideo).gameObject;
        Btn("Close", panel, () => panel.SetActive(false));
        // CheckPurchase sits on cars[1], which is Car_2 and starts inactive. It is handed the same
        // objects CarSelection holds, so both scripts switch the same watch button, select button
        // and lock image.
        CheckPurchase check = cars[1].AddComponent<CheckPurchase>();
        check.WatchBtn = selection.WatchVid_btn;
        check.SelectBtn = selection.SlctBtn;
        check.LockImg = selection.LockImg;
    }

    static void BuildGamePlay()
    {
        GameObject root = Obj("GamePlay");
        GamePlay play = root.AddComponent<GamePlay>();
        UIManager ui = root.AddComponent<UIManager>();
        TimeController clock = root.AddComponent<TimeController>();
        Rewarded_Video video = root.AddComponent<Rewarded_Video>();
        GameObject mainCamera = Obj("Main Camera", null, "MainCamera");
        mainCamera.AddComponent<VehicleCamera>();
        mainCamera.AddComponent<AudioSource>();
        Obj("View1");
        Obj("View2");
        Obj("View3");

        List<GameObject> cars = Cars(false);
        // vehicles, backViewMirrors and Vehicles are parallel by index: entry i of each belongs to
        // Car_(i+1). Each mirror is an inactive child of its car.
        play.vehicles = cars.ConvertAll(car => car.transform);
        ui.backViewMirrors = cars.ConvertAll(car => Obj("BackViewMirror", car, "Untagged", false));
        ui.Controls = new List<GameObject>();
        ui.Vehicles = cars;

        Arrow arrow = Obj("DirectionArrow").AddComponent<Arrow>();
        arrow.Destinations = new List<GameObject>();
        GameObject levels = Obj("Levels");
        // Level l+1 gets taskCounts[l] tasks, so Level_6 has Task1 to Task3. Each task is an
        // inactive object tagged Task that holds an active Checkpoint. All ten levels start
        // inactive, so no checkpoint counts as active until its task and level are turned on.
        int[] taskCounts = { 1, 2, 2, 2, 2, 3, 3, 3, 3, 4 };
        for (int l = 0; l < taskCounts.Length; l++)
        {
            GameObject level = Obj("Level_" + (l + 1), levels, "Untagged", false);
            for (int t = 1; t <= taskCounts[l]; t++)
            {
                GameObject checkpoint = Obj("Checkpoint" + t, Obj("Task" + t, level, "Task", false));
                checkpoint.AddComponent<Collider>();
                // Only each level's first checkpoint goes to the arrow, so Destinations[l] is
                // Checkpoint1 of Level_(l+1), ten entries in all.
                if (t == 1) arrow.Destinations.Add(checkpoint);
            }
        }
        GameObject junction = Obj("Junction");
        string[] junctionTriggers = { "1st", "2nd", "3rd", "4th" };
        // Each junction trigger is tagged with its index plus one: 1st is tagged 1 and 4th is
        // tagged 4.
        for (int i = 0; i < junctionTriggers.Length; i++) Obj(junctionTriggers[i], junction, (i + 1).ToString()).AddComponent<Collider>();
        GameObject traffic = Obj("Traffic");
        traffic.AddComponent<TrafficManager>();
        for (int i = 1; i <= 6; i++)
        {
            GameObject trafficCar = Obj("Traffic_" + i, traffic, "Traffic");
            trafficCar.AddComponent<Collider>();
            // Each of the six traffic cars gets a disabled hoMove, a TrafficCars and a Wheel child
            // tagged Wheel. Only Traffic_1 also gets a TrafficHandler.
            trafficCar.AddComponent<hoMove>().enabled = false;
            trafficCar.AddComponent<TrafficCars>();
            if (i == 1) trafficCar.AddComponent<TrafficHandler>();
            Obj("Wheel", trafficCar, "Wheel");
        }
        Obj("Wall").AddComponent<Collider>();
        Obj("Road", null, "Road").AddComponent<Collider>();
        Obj("SideWalk", null, "SideWalk").AddComponent<Collider>();
        SpawnScript spawn = Obj("Spawn").AddComponent<SpawnScript>();

        GameObject canvas = Ui("Canvas");
        ui.objectiveDialog = Ui("ObjectiveDialog", canvas);
        ui.objectiveDialogtext = Label("Objective", ui.objectiveDialog);
        // countdown is still null when the ObjectiveOK closure is built. The closure reads the
        // variable when clicked, and the variable is assigned further down before any click can
        // happen, so the click runs OnObjectiveOK and then starts the Countdown label's
        // TimeCounter.
        TimeCounter countdown = null;
        Btn("ObjectiveOK", ui.objectiveDialog, ui.OnObjectiveOK, () => countdown.startTimer());

        // Pedals, Gears, Indicators and TopBar are built inactive, so Find and the click commands
        // cannot reach their children until the parent is turned on.
        GameObject pedals = Ui("Pedals", canvas, false);
        // Race and Brake are hold buttons with pointer down and up handlers. Race, and the Clutch
        // below, each get a Pointer as child 0.
        Pointer(Hold("Race", pedals, ui.OnRacePressed, ui.OnRaceReleased));
        Hold("Brake", pedals, ui.OnBrakePressed, ui.OnBrakeReleased);
        Pointer(Btn("Clutch", pedals, ui.OnClutchClicked).gameObject);
        GameObject gears = Ui("Gears", canvas, false);
        Pointer(Ui("Gear", gears));
        for (int g = 1; g <= 7; g++)
        {
            Button gear = Btn(g.ToString(), gears);
            // The gear buttons are named 1 to 7, and each closure passes its own button to
            // OnGearPressed. The Gear1 to Gear7 images follow as later children of Gears, after
            // the Gear that carries the Pointer.
            gear.onClick.AddListener(() => ui.OnGearPressed(gear));
        }
        for (int g = 1; g <= 7; g++) Ui("Gear" + g, gears);
        GameObject indicators = Ui("Indicators", canvas, false);
        Pointer(Btn("IndicatorL", indicators, ui.OnLeftIndicatorClicked).gameObject);
        Btn("IndicatorR", indicators, ui.OnRightIndicatorClicked);
        GameObject lights = Ui("IndicatorLights", indicators);
        Ui("LeftLight", lights, false);
        Ui("RightLight", lights, false);
        GameObject topBar = Ui("TopBar", canvas, false);
        // Pause runs OnPause and then showPauseAd.
        Btn("Pause", topBar, ui.OnPause, play.showPauseAd);
        Pointer(Btn("Camera", topBar, ui.OnCamera).gameObject);
        clock.timeText = Label("Timer", topBar);
        // The fail sound is a bare AudioClip that only carries the name TimeUp.
        clock.failSound = new AudioClip { name = "TimeUp" };
        Text countdownText = Label("Countdown", topBar);
        // The TimeCounter lives on the Countdown label's own object and writes to that label.
        countdown = countdownText.gameObject.AddComponent<TimeCounter>();
        countdown.timeText = countdownText;
        ui.lives = new[] { Ui("Life1", topBar), Ui("Life2", topBar), Ui("Life3", topBar) };
        Btn("Respawn", topBar, spawn.respawnfunc);
        Text violations = Label("Violations", topBar);
        Text violationCount = Label("ViolationCount", topBar);
        // The closure reads ui.ChangeControlPanel when clicked, so it gets the panel assigned
        // further down. The button itself starts hidden.
        ui.ChangeControlButton = Hidden(Btn("ChangeControls", topBar, () => ui.ChangeControlPanel.SetActive(true)).gameObject);
        Label("Speed", canvas);
        ui.hintDialog = Ui("HintDialog", canvas, false);
        Label("Hint", ui.hintDialog);
        Btn("OK", ui.hintDialog, ui.OnHintOK);
        ui.pauseDialog = Ui("PauseDialog", canvas, false);
        Btn("Resume", ui.pauseDialog, ui.OnResume);
        Btn("Home", ui.pauseDialog, ui.OnHome);
        Btn("Restart", ui.pauseDialog, ui.OnRestart);
        GameObject warning = Ui("WarningPanel", canvas, false);
        Label("Warning", warning);
        warning.AddComponent<AutoOff>();
        // This Rewarded_Video belongs to GamePlay and is separate from the one in CarSelection.
        // Its panel holds only Offer, Watch and Cancel.
        video.RewardedPanel = Ui("RewardedPanel", canvas, false);
        Label("Offer", video.RewardedPanel);
        Btn("Watch", video.RewardedPanel, video.WatchVideo);
        Btn("Cancel", video.RewardedPanel, video.Cancel);
        ui.ChangeControlPanel = Ui("ChangeControlPanel", canvas, false);
        Btn("SteeringWheel", ui.ChangeControlPanel, ui.Steering_Wheel_control);
        Btn("TouchScreen", ui.ChangeControlPanel, ui.Touch_screen_control);
        Btn("Gyro", ui.ChangeControlPanel, ui.gyro_control);

        // Every car gets the same components in the same order. All five VehicleCollision scripts
        // share one warning panel, one GamePlay and the same two TopBar labels, so a violation in
        // any car shows on the same text.
        foreach (GameObject car in cars)
        {
            car.AddComponent<Collider>();
            car.AddComponent<VehicleControl>();
            car.AddComponent<RCC_CarControllerV3>();
            VehicleCollision collision = car.AddComponent<VehicleCollision>();
            collision.WarningPanel = warning;
            collision.gamePlay = play;
            collision.Left_atmptsTxt = violations;
            collision.violationTxt = violationCount;
            car.AddComponent<VehicleIndicator>();
        }
    }

    static void BuildGameOver()
    {
        GameOver over = Obj("GameOver").AddComponent<GameOver>();
        InAppPurchase store = Obj("InAppPurchase").AddComponent<InAppPurchase>();
        // over.vehicles holds five inactive cars with nothing else attached to them.
        over.vehicles = Cars(false);
        Ui("Tag");
        // Next and Home are placed 300 units right and left at the same height. No other object in
        // this scene is given a position.
        Btn("Next", null, over.OnNext).transform.position = new Vector3(300, -200, 0);
        Btn("Home", null, over.OnHome).transform.position = new Vector3(-300, -200, 0);
        over.restart2 = Btn("Restart", null, over.OnRestart).gameObject;
        over.removeads = Btn("RemoveAds", null, () => store.buyProduct("removeads")).gameObject;
        over.rateUsDialog = Ui("RateUs", null, false);
        Btn("Review", over.rateUsDialog, over.OnReview);
        Btn("Feedback", over.rateUsDialog, over.OnFeedback);
        Btn("Cross", over.rateUsDialog, over.OnCross);
    }

    static void BuildAdsDemo()
    {
        // AdsDemo gets its own AdsPlugin, as MainMenu does. The demo object holds the demo script
        // and a Rewarded_Video with no panel set.
        Obj("AdsPlugin").AddComponent<AdsPlugin>();
        GameObject demo = Obj("AdsDemo");
        demo.AddComponent<GoogleMobileAdsDemoScript>();
        demo.AddComponent<Rewarded_Video>();
    }
}
