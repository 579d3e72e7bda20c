/*
 * Checks play inside a level. Each test opens a level through ToLevel and drives it with Run steps
 * (clicks and presses, waits in seconds, and entering, leaving or hitting named objects), then
 * reads back text, sprites, visibility, the static control state on UIManager and
 * VehicleIndicator, and Time.timeScale. Many tests close by calling Ended with the outcome marker
 * the level should finish with.
 */
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
    static string Hint { get { return Text("Hint"); } }

    /// <summary>
    /// Enters the first trigger, then enters and leaves the second, and returns the log of the
    /// three steps; the indicator set at the time decides whether the turn counts.
    /// </summary>
    string Turn(string from, string to) { return Run("enter " + from, "enter " + to, "leave " + to); }

    [Fact]
    public void G1_StartShowsTheLevelWithTheChosenCar()
    {
        // Opening level 2 hides the menu banner, logs the Start event, and points the camera at
        // the chosen car and the arrow at the first checkpoint.
        string log = ToLevel(2);
        Assert.Equal("DRIVE CAR TO RESTAURANT AND THEN DRIVE TO PARKING SPOT.", Text("Objective"));
        Assert.True(Shown("Car_1"));
        Assert.Same(Find("Car_1").transform, Find("Main Camera").GetComponent<VehicleCamera>().target);
        Assert.True(Shown("Level_2") && Shown("Task1") && !Shown("Task2"));
        Assert.Same(Find("Checkpoint1").transform, Arrow.Instance.objectToLookAt);
        Assert.Contains("BannerView hide YOUR_BANNER_AD_UNIT_ID", log);
        Assert.Contains("GA progression Start Level_2_is_Started", log);
    }

    [Fact]
    public void G2_ObjectiveOkStartsTheClockAndTheTutorialLeadsThroughTheControls()
    {
        // Level 1 runs the tutorial: each hint changes only once the control it asked for is used,
        // in the order clutch, gear, camera, race, indicators.
        ToLevel(1, "click ObjectiveOK");
        Assert.True(Shown("Pedals") && Shown("Gears") && Shown("Indicators") && Shown("TopBar"));
        Assert.Equal("PLEASE PRESS CLUTCH.", Hint);
        Run("click Clutch");
        Assert.Equal("PLEASE SHIFT GEAR.", Hint);
        Run("click 1");
        Assert.Equal("NOW PRESS CAMERA TO SWITCH CAMERA.", Hint);
        Run("click Camera");
        Assert.Equal("NOW PRESS RACE AND USE TILT TO STEER.", Hint);
        Run("down Race", "up Race");
        Assert.Equal("USE INDICATORS TO TURN LEFT OR RIGHT.", Hint);
        Run("wait 2");
        Assert.Equal("09:37", Text("Timer"));
        Run("enter Checkpoint1", "wait 0.1", "click Next", "wait 3", "click ObjectiveOK");
        Assert.Equal("02:59", Text("Timer"));
    }

    [Fact]
    public void G3_GearsNeedTheClutchAndRaceNeedsAGear()
    {
        // Each hint names the step that is missing; only the clutch followed by gear 3 lets Race
        // drive, setting gear to 3 and race to 1.
        ToLevel(2, "click ObjectiveOK", "click 3");
        Assert.Equal("PLEASE PRESS CLUTCH TO SWITCH GEAR.", Hint);
        Run("down Race");
        Assert.Equal("PLEASE SHIFT GEAR TO ACCELERATE.", Hint);
        Run("up Race", "click Clutch", "down Race");
        Assert.Equal("PLEASE RELEASE CLUTCH TO ACCELERATE.", Hint);
        Run("up Race", "click 6", "down Race");
        Assert.Equal("PLEASE SHIFT GEAR TO ACCELERATE.", Hint);
        Run("up Race", "click Clutch", "click 3", "down Race");
        Assert.Equal(3, UIManager.gear);
        Assert.Equal(1, UIManager.race);
        Assert.False(Find("Car_1").transform.GetChild(0).gameObject.activeSelf);
        Run("up Race", "click Clutch", "click 7", "down Race");
        Assert.Equal(-1, UIManager.race);
        Assert.True(Find("Car_1").transform.GetChild(0).gameObject.activeSelf);
        Run("up Race", "down Brake");
        Assert.Equal(0, UIManager.race);
        Assert.True(UIManager.brake);
        Run("up Brake");
        Assert.False(UIManager.brake);
    }

    [Fact]
    public void G4_IndicatorsToggleBlinkAndALongLeftIsAViolation()
    {
        // Right then left leaves only the left on: turn is Left, the buttons show LeftIndicator2
        // and RightIndicator1, and the right light stays off.
        ToLevel(2, "click ObjectiveOK", "click IndicatorR", "click IndicatorL");
        Assert.Equal("Left", UIManager.turn);
        Assert.Equal("LeftIndicator2", Sprite("IndicatorL"));
        Assert.Equal("RightIndicator1", Sprite("IndicatorR"));
        Assert.False(Shown("RightLight"));
        bool lit = Shown("LeftLight");
        Run("wait 0.5");
        Assert.NotEqual(lit, Shown("LeftLight"));
        Run("click IndicatorL");
        Assert.Equal("Straight", UIManager.turn);
        // A left indicator left on too long ends the level: still playing after 14.5 seconds, over
        // with Violation2 a second later.
        Run("click IndicatorL", "wait 14.5");
        Assert.Equal("GamePlay", Scene);
        Run("wait 1");
        Ended("Violation2");
    }

    [Fact]
    public void G5_EachCheckpointLeadsToTheNextTaskThenTheLevelEnds()
    {
        ToLevel(2, "enter Checkpoint1", "wait 0.1");
        Assert.True(!Shown("Task1") && Shown("Task2"));
        Assert.Same(Find("Checkpoint2").transform, Arrow.Instance.objectToLookAt);
        Run("enter Checkpoint2", "wait 0.1");
        Ended("LevelComplete");
    }

    [Fact]
    public void G6_TimeUpOffersExtraTimeOnceThenEnds()
    {
        // 180.5 more seconds runs out the clock, plays TimeUp and pauses on the extra-time offer
        // with timeScale 0.
        ToLevel(2, "click ObjectiveOK", "wait 0.5");
        Assert.Equal("02:59", Text("Timer"));
        string log = Run("wait 180.5");
        Assert.Contains("PlayOneShot TimeUp", log);
        Assert.Equal("Watch Video Ad To Gain Some Extra Time...", Text("Offer"));
        Assert.Equal(0, Time.timeScale);
        // Watching buys between 29 and 31 seconds, and no second offer follows: the level ends as
        // Time'sUp.
        Run("click Watch", "wait 29");
        Assert.Equal("GamePlay", Scene);
        Assert.False(Shown("RewardedPanel"));
        Run("wait 2");
        Ended("Time'sUp");
    }

    [Fact]
    public void G7_TrafficBumpsWarnThenOfferOneChanceThenEnd()
    {
        // The first bump only warns, the second pauses on a one-more-chance offer, and after
        // watching, the next bump ends the level as Crashed.
        ToLevel(2, "wait 1", "hit Traffic_2");
        Assert.Equal("Avoid Any More Crash To Get Caught", Text("Warning"));
        Run("hit Traffic_2");
        Assert.Equal("Crashed : Watch Video Ad To Get One More Chance...", Text("Offer"));
        Assert.Equal(0, Time.timeScale);
        Run("click Watch");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("GamePlay", Scene);
        Run("hit Traffic_2", "wait 0.1");
        Ended("Crashed");
    }

    [Fact]
    public void G8_LivesOfferTwoMoreOnceAndEndAtNone()
    {
        // Each wall hit costs a life, Life3 first; at one life left the game offers two more. Once
        // restored, dropping to one again brings no offer, and the next hit ends the level.
        ToLevel(2, "click ObjectiveOK", "wait 1", "hit Wall");
        Assert.False(Shown("Life3"));
        Run("wait 2.5", "hit Wall");
        Assert.False(Shown("Life2"));
        Assert.Equal("Watch Video Ad To Gain Extra 2 Lives", Text("Offer"));
        Run("click Watch", "wait 2.5", "hit Road");
        Assert.True(Shown("Life1") && Shown("Life2") && Shown("Life3"));
        Run("hit Wall");
        Assert.False(Shown("Life3"));
        Run("wait 2.5", "hit Wall");
        Assert.False(Shown("Life2") || Shown("RewardedPanel"));
        Run("wait 2.5", "hit Wall", "wait 0.1");
        Ended("Crashed");
    }

    [Fact]
    public void G8_WithNoVideoTheGameGoesOnAtOneLife()
    {
        // With no rewarded unit id the offer is skipped, so dropping to one life neither pauses
        // the game nor shows the panel.
        MediationSettings.rewardedAdUnitId = "";
        ToLevel(2, "click ObjectiveOK", "wait 1", "hit Wall", "wait 2.5", "hit Wall");
        Assert.False(Shown("Life2") || Shown("RewardedPanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void G9_TurnsAgainstTheIndicatorWarnFiveTimesThenOfferOneChance()
    {
        // A turn matching the right indicator adds nothing; once a second press switches it off,
        // the same turn is a violation with 4 chances left. Five more bring the offer; after
        // watching, the count is 0 and the next violation ends the level.
        ToLevel(2, "click ObjectiveOK", "click IndicatorR");
        Turn("1st", "3rd");
        Assert.False(Shown("WarningPanel"));
        Run("click IndicatorR");
        Turn("1st", "3rd");
        Assert.Equal("Warning! 4 Chance Left For Any Violation To Get Caught", Text("Warning"));
        Assert.Equal("Violations 1 / 5", Text("Violations"));
        Assert.Equal("1 / 5", Text("ViolationCount"));
        for (int i = 0; i < 5; i++) Turn("1st", "3rd");
        Assert.Equal("Violation :Watch Video Ad To Get One Extra Chance...", Text("Offer"));
        Run("click Watch");
        Assert.Equal(0, VehicleIndicator.warningAttempts);
        Turn("1st", "3rd");
        Ended("Violation1");
    }

    [Fact]
    public void G9_TurnTable()
    {
        // These five pairs are left turns and these four right turns, so neither adds a warning
        // under its own indicator; 3rd to 1st under the right indicator adds one.
        ToLevel(2, "click ObjectiveOK", "click IndicatorL");
        foreach (string[] left in new[] { new[] { "3rd", "1st" }, new[] { "4th", "2nd" }, new[] { "2nd", "3rd" }, new[] { "1st", "4th" }, new[] { "1st", "2nd" } })
            Turn(left[0], left[1]);
        Assert.Equal(0, VehicleIndicator.warningAttempts);
        Run("click IndicatorR");
        foreach (string[] right in new[] { new[] { "1st", "3rd" }, new[] { "2nd", "4th" }, new[] { "3rd", "2nd" }, new[] { "4th", "1st" } })
            Turn(right[0], right[1]);
        Assert.Equal(0, VehicleIndicator.warningAttempts);
        Turn("3rd", "1st");
        Assert.Equal(1, VehicleIndicator.warningAttempts);
    }

    [Fact]
    public void G10_PauseResumeRestartHome()
    {
        // Pausing stops time and shows an interstitial; Restart from the pause dialog starts the
        // level again with a new Start event, and Home leaves with time running.
        string log = ToLevel(2, "click ObjectiveOK", "click Pause");
        Assert.True(Shown("PauseDialog"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("InterstitialAd show YOUR_GAMEPLAY_END_INTERSTITIAL_AD_UNIT_ID", log);
        Run("click Resume");
        Assert.False(Shown("PauseDialog"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("GA progression Start Level_2_is_Started", Run("click Pause", "click Restart"));
        Assert.True(Shown("ObjectiveDialog"));
        Run("click ObjectiveOK", "click Pause", "click Home");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void G11_ControlTypeIsSetOnTheCarController()
    {
        ToLevel(2, "click ObjectiveOK", "click Clutch", "click 1", "down Race", "up Race", "click ChangeControls", "click Gyro");
        Assert.Equal(RCC_Settings.MobileController.Gyro, RCC_Settings.Instance.mobileController);
        Assert.False(Shown("ChangeControlPanel"));
    }

    [Fact]
    public void G12_TrafficStartsAfterFourSecondsAndPausesWhenHit()
    {
        // After four seconds traffic cars 2 and 6 move while 1 stays; a hit car is still paused at
        // 5.9 seconds and moving again by 6.1.
        string log = ToLevel(2, "wait 4.1");
        Assert.Contains("Traffic_2 moving", log);
        Assert.Contains("Traffic_6 moving", log);
        Assert.DoesNotContain("Traffic_1 moving", log);
        Assert.NotEqual(0, Find("Wheel").transform.eulerAngles.x);
        Assert.Contains("Traffic_2 paused", Run("hit Traffic_2", "wait 5.9"));
        Assert.Contains("Traffic_2 resumed", Run("wait 0.2"));
    }

    [Fact]
    public void G13_RespawnResetsTheCar()
    {
        ToLevel(2, "click ObjectiveOK");
        Find("Car_1").transform.position = new Vector3(5, 0, 9);
        Assert.Contains("Car_1 reset", Run("click Respawn"));
        Assert.Equal(0, Find("Car_1").transform.position.z);
    }

    [Fact]
    public void G14_WarningPanelHidesAfterTwoSeconds()
    {
        ToLevel(2, "hit Traffic_2", "wait 1.9");
        Assert.True(Shown("WarningPanel"));
        Run("wait 0.2");
        Assert.False(Shown("WarningPanel"));
    }

    [Fact]
    public void G15_CountdownTicksEachSecondAndStopsAtZero()
    {
        // Level 1's countdown starts at ten seconds and shows m:ss: 0:09 after one second, 0:00
        // after ten, and it stays there.
        ToLevel(1, "click ObjectiveOK", "wait 1");
        Assert.Equal("0:09", Text("Countdown"));
        Run("wait 9");
        Assert.Equal("0:00", Text("Countdown"));
        Run("wait 2");
        Assert.Equal("0:00", Text("Countdown"));
    }

    [Fact]
    public void G15_CountdownRollsOverAMinute()
    {
        ToLevel(4, "click ObjectiveOK", "wait 1");
        Assert.Equal("1:59", Text("Countdown"));
    }

    /// <summary>
    /// Cancel on the time-up, crash and violation offers ends the level with that marker; on the
    /// lives offer it stores no outcome and play goes on, with time running in every case.
    /// </summary>
    [Theory]
    [InlineData("click ObjectiveOK;wait 181", "Time'sUp")]
    [InlineData("wait 1;hit Wall;wait 2.5;hit Wall", "")]
    [InlineData("wait 1;hit Traffic_2;hit Traffic_2", "Crashed")]
    [InlineData("click ObjectiveOK;enter 1st;enter 3rd;leave 3rd;enter 1st;enter 3rd;leave 3rd;enter 1st;enter 3rd;leave 3rd;enter 1st;enter 3rd;leave 3rd;enter 1st;enter 3rd;leave 3rd;enter 1st;enter 3rd;leave 3rd", "Violation1")]
    public void CancellingAnOfferEndsOrResumes(string toOffer, string outcome)
    {
        // Each row keeps its path to an offer as one semicolon-separated string; the violation row
        // is six 1st to 3rd turns with no indicator on.
        ToLevel(2, toOffer.Split(';'));
        Assert.True(Shown("RewardedPanel"));
        Run("click Cancel", "wait 0.1");
        Assert.Equal(outcome, PlayerPrefs.GetString("GameOver"));
        Assert.Equal(outcome == "" ? "GamePlay" : "GameOver", Scene);
        Assert.Equal(1, Time.timeScale);
    }
}
