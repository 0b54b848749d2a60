/*
 * Picks the active language and exposes its strings as TranslatedText. Awake uses either the
 * device language or the saved LanguageIndex, then loads the matching list. A change from the
 * popup saves the choice, reloads the strings, logs it and retranslates the camera's element list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Translation_Manager : MonoBehaviour
{
    public int LanguageIndex;

    public SystemLanguage CurrentLanguage;
    /// <summary>
    /// Order matters: positions 0 to 7 map to fixed string lists, and the saved LanguageIndex and
    /// LanguageNames use the same positions.
    /// </summary>
    public List<SystemLanguage> AvailableLanguages;
    public string[] TranslatedText;
    public PreTranslated_Dutch PTD;
    public PreTranslated_English PTE;
    public PreTranslated_French PTF;
    public PreTranslated_German PTG;
    public PreTranslated_Italian PTI;
    public PreTranslated_Russian PTR;
    public PreTranslated_Portuguese PTP;
    public PreTranslated_Spanish PTS;
    TranslationElementsList TEL;
    public string[] LanguageNames;
    public string Sample;

    private void Awake()
    {
        // GetInt returns 0 for a missing key, so the first run auto-detects until
        // OnLanguageManuallyChanged stores 1.
        if (PlayerPrefs.GetInt("LanguageDetection") == 0)
        {
            CurrentLanguage = Application.systemLanguage;
            SetIndexForAutoDetection();
        }
        else
        {
            LanguageIndex = PlayerPrefs.GetInt("LanguageIndex", 1);
            SetLanguageManually();
        }
        LoadTranslationText();
    }

    void SetIndexForAutoDetection()
    {
        // If the device language is absent, nothing is saved or logged, and LoadTranslationText
        // matches no branch, leaving TranslatedText as assigned in the Inspector.
        for (int i = 0; i < AvailableLanguages.Count; i++)
        {
            if (CurrentLanguage == AvailableLanguages[i])
            {
                PlayerPrefs.SetInt("LanguageIndex", i);
                PlayerPrefs.Save();

                // Logs after 5 seconds; Track_Now_1 reads the index back from prefs.
                Invoke("Track_Now_1", 5f);
            }
        }
    }

    void Track_Now_1()
    {
        AnalyticsManager.LogEvent_GA("Translation_Language", "Device_Language_Used",LanguageNames[PlayerPrefs.GetInt("LanguageIndex")]);
    }

    void SetLanguageManually()
    {
        CurrentLanguage = AvailableLanguages[LanguageIndex];

        Invoke("Track_Now_2", 5f);
    }

    void Track_Now_2()
    {
        AnalyticsManager.LogEvent_GA("Translation_Language", "Using_Manually_Changed",LanguageNames[LanguageIndex]);
    }

    public void OnLanguageManuallyChanged(int Indx)
    {
        PlayerPrefs.SetInt("LanguageDetection", 1);
        PlayerPrefs.SetInt("LanguageIndex", Indx);
        PlayerPrefs.Save();
        LanguageIndex = Indx;
        CurrentLanguage = AvailableLanguages[Indx];
        LoadTranslationText();
        AnalyticsManager.LogEvent_GA("Translation_Language", "From_Popup", LanguageNames[Indx]);

        // Only this list is refreshed; text set once, like AddText's in OnEnable, keeps the old
        // language until re-enabled.
        TEL = Camera.main.GetComponent<TranslationElementsList>();
        if (TEL)
        {
            TEL.TranslateAllTexts();
        }
    }

    void LoadTranslationText()
    {
        // Matches by value, so if a language appears twice, the earlier position's list wins.
        if (CurrentLanguage == AvailableLanguages[0]) //English
        {
            TranslatedText = PTE.ListTextData;
        }
        else if (CurrentLanguage == AvailableLanguages[1]) // Dutch
        {
            TranslatedText = PTD.ListTextData;
        }
        else if (CurrentLanguage == AvailableLanguages[2]) // spanish
        {
            TranslatedText = PTS.ListTextData;
        }
        else if (CurrentLanguage == AvailableLanguages[3]) // french
        {
            TranslatedText = PTF.ListTextData;
        }
        else if (CurrentLanguage == AvailableLanguages[4]) // germany
        {
            TranslatedText = PTG.ListTextData;
        }
        else if (CurrentLanguage == AvailableLanguages[5]) // russian
        {
            TranslatedText = PTR.ListTextData;
        }
        else if (CurrentLanguage == AvailableLanguages[6]) // italian
        {
            TranslatedText = PTI.ListTextData;
        }
        else if (CurrentLanguage == AvailableLanguages[7]) // portuguese
        {
            TranslatedText = PTP.ListTextData;
        }
       
    }

}
