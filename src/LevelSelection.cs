/*
 * Runs the level-select screen. PlayerPrefs keys hold progress ("UnlockedLevel", "LevelID") and
 * purchases ("UnlockAllLevels", "AllGame", "removeads"), and scene objects named "1" to "10" act
 * as level buttons. Start applies saved purchases, and SetDefaultLevel opens every level up to
 * "UnlockedLevel" and preselects the highest. SelectLevel can change that choice before OnSelect
 * loads the next scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    public GameObject Unlock_All_GameBtn;
    public GameObject UnlockallLevel_Btn;

    public static LevelSelection Instance;

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // The full game includes all levels, so UnLockAllLevels runs here before SetDefaultLevel
        // reads "UnlockedLevel".
        if (PlayerPrefs.HasKey("AllGame") && PlayerPrefs.GetInt("AllGame") == 1)
        {
            UnLockAllLevels();
            Unlock_All_GameBtn.SetActive(false);
        }

        SetDefaultLevel();

        if (PlayerPrefs.HasKey("UnlockAllLevels"))
        {
            if (PlayerPrefs.GetInt("UnlockAllLevels") == 1)
            {
                UnlockallLevel_Btn.SetActive(false);
                UnLockAllLevels();
            }
        }

        try
        {
            // Any exception from the ad call is swallowed, so the screen still finishes loading.
            AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
        }
        catch (System.Exception e) { }

        if (PlayerPrefs.HasKey("AllGame"))
        {
            if (PlayerPrefs.GetInt("AllGame") == 1)
            {
                Unlock_All_GameBtn.SetActive(false);
            }
        }
    }

    void SetDefaultLevel()
    {
        // A missing key reads as 0, so a first run starts with level 1 unlocked.
        if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 1);
        }

        // Hides the first child of buttons 1 to "UnlockedLevel"; SelectLevel treats a button whose
        // first child is hidden as unlocked. Every name in that range must exist in the scene.
        for (int i = 1; i <= PlayerPrefs.GetInt("UnlockedLevel"); i++)
        {
            GameObject.Find(i.ToString()).transform.GetChild(0).gameObject.SetActive(false);
        }

        PlayerPrefs.SetInt("LevelID", PlayerPrefs.GetInt("UnlockedLevel"));

        GameObject.Find(PlayerPrefs.GetInt("UnlockedLevel").ToString()).GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/" + PlayerPrefs.GetInt("UnlockedLevel").ToString() + "_2");
    }

    public void SelectLevel(Button button)
    {
        // Example: with "UnlockedLevel" 5, pressing "3" stores LevelID 3 and highlights button 3.
        // Pressing "7" changes nothing here, though the preview image below still shows level 7.
        // Button names must parse as integers.
        if (!GameObject.Find(button.name).transform.GetChild(0).gameObject.activeSelf)
        {
            PlayerPrefs.SetInt("LevelID", int.Parse(button.name));
            GameObject.Find(button.name).GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/" + button.name + "_2");

            for (int i = 1; i <= 10; i++)
            {
                if (i == int.Parse(button.name))
                    continue;

                GameObject.Find(i.ToString()).GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/" + i.ToString() + "_1");
            }
        }

        GameObject.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/IMG_" + button.name);
        // The event carries LevelID, so after a press on a locked level it reports the previously
        // selected level.
        Analytics_Handler.Instance.Analytic_Type("UI_Navigation:Level_Selection_Screen" + PlayerPrefs.GetInt("LevelID").ToString() + "_Selected");
    }

    public void OnBack()
    {
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    public void OnSelect()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    public void UnLockAllLevels()
    {
        PlayerPrefs.SetInt("UnlockAllLevels", 1);
        // 10 is the highest level, so SetDefaultLevel then reveals all ten buttons and selects
        // level 10.
        PlayerPrefs.SetInt("UnlockedLevel", 10);
        SetDefaultLevel();
        UnlockallLevel_Btn.SetActive(false);
        PlayerPrefs.Save();
    }

    public void UnlockFullGame()
    {
        UnLockAllLevels();
        PlayerPrefs.SetInt("AllGame", 1);
        Unlock_All_GameBtn.SetActive(false);
        PlayerPrefs.SetInt("removeads", 1);
        PlayerPrefs.Save();
    }
}
