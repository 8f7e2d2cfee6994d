/*
 * Runs the start menu, which begins a new game or continues a saved one. Awake rewires the two
 * buttons so that both call StartGame, with Continue false or true. Start enables the Continue
 * button only when the save file exists. StartGame stores the choice under the PlayerPrefs key
 * "ContinueOldGame" as 1 or 0 and saves it before loading the "Game" scene, where the value can be
 * read back. The context menu entries set XLocalization.language directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System.IO;
using GameAnalyticsSDK;

public class MC_Main : MonoBehaviour
{
    public Button StartGameButton;
    public Button ContinueGameButton;

    private void Awake()
    {
        // RemoveAllListeners clears only listeners added in code, so the lambda is not registered
        // twice; listeners set in the Inspector stay attached.
        StartGameButton.onClick.RemoveAllListeners();
        StartGameButton.onClick.AddListener(() => { StartGame(); });

        ContinueGameButton.onClick.RemoveAllListeners();
        ContinueGameButton.onClick.AddListener(()=>{StartGame(true);});
    }
    public void OpenMiningIndustry()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.FenleDex.MiningIndustryEmpire&referrer=utm_source%3DCarDealerGame%26utm_medium%3Dbanner%26utm_term%3Dtycoon%252Bgame%26utm_campaign%3DMiningIndustryEmpire%26anid%3DHouseAd");
    }
    void Start()
    {
        SA_Singleton<AndroidGoogleAnalytics>.Instance.SendView("StartScreen");
        if (File.Exists(PlayerSaveData.nameOfTheFileToSave))
        {
            ContinueGameButton.interactable = true;
        }
        else
        {
            ContinueGameButton.interactable = false;
        }
    }
    public void StartGame(bool Continue=false)
    {
        if (Continue == true)
        {
            PlayerPrefs.SetInt("ContinueOldGame", 1);
        }
        else
        {
            PlayerPrefs.SetInt("ContinueOldGame", 0);
        }
        // Writes the PlayerPrefs change to storage before the scene switch, so the Game scene
        // reads the new value.
        PlayerPrefs.Save();
        StartGameButton.interactable = false;
        SceneManager.LoadScene("Game");
    }
    /// <summary>
    /// ContextMenu methods run from the component's Inspector menu in the editor and are not called
    /// from game code here.
    /// </summary>
    [ContextMenu("Change Language to Turkish")]
    void ChangeLanguageTurlish()
    {
		XLocalization.language = "Localization_Turkish";
	}
    [ContextMenu("Change Language to German")]
    void ChangeLanguageGerman()
    {
		XLocalization.language = "Localization_German";
	}
    [ContextMenu("Change Language to English")]
    void ChangeLanguageEnglish()
    {
        XLocalization.language = "Localization_English";
    }
}
