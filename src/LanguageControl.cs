/*
 * Chooses the active Fungus localization language at start. A saved preference is used first, then
 * the system language, then English, and only Korean or English pass the first two checks. The
 * choice is saved back to PlayerPrefs, and its button is highlighted. SetLanguage applies,
 * highlights and saves a language chosen later.
 */
using UnityEngine;
using Fungus;
using System.Linq;
using UnityEngine.UI;

public class LanguageControl : MonoBehaviour
{

    public GameObject KoreanButton;
    public GameObject EnglishButton;

    public string lang = string.Empty;
    public string systemLang = string.Empty;
    private string[] languages = { "Korean", "English" };
    // Use this for initialization
    void Start()
    {
        InitLanguage();
        InitGameObject();
    }

    void InitGameObject()
    {
        ChangeLanguageButtons();
    }

    void InitLanguage()
    {
        // A missing or unlisted saved value falls through to the system language check.
        lang = PlayerPrefs.GetString("lang");
        // The SystemLanguage enum name is compared, for example "Korean".
        systemLang = Application.systemLanguage.ToString();

        if (languages.Contains(lang))
        {
            Debug.Log("lang : " + lang);
        }
        else if (languages.Contains(systemLang))
        {
            Debug.Log("systemLang : " + systemLang);
            lang = systemLang;
        }
        else
        {
            lang = "English";
        }

        Localization localization = GameObject.FindObjectOfType<Localization>();
        localization.SetActiveLanguage(lang, true);
        PlayerPrefs.SetString("lang", lang);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The argument is not checked against the language list before it is applied and saved.
    /// </summary>
    public void SetLanguage(string language)
    {
        lang = language;
        ChangeLanguageButtons();
        Localization localization = GameObject.FindObjectOfType<Localization>();
        localization.SetActiveLanguage(language, true);
        PlayerPrefs.SetString("lang", language);
        PlayerPrefs.Save();
    }

    public void ChangeLanguageButtons()
    {
        // Both buttons are made fully transparent, then only the current language's button is made
        // opaque. Any other value leaves both transparent.
        KoreanButton.GetComponent<Image>().color = new Color32(255, 255, 255, 0);
        EnglishButton.GetComponent<Image>().color = new Color32(255, 255, 255, 0);

        if (lang == "English")
        {
            EnglishButton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

        }
        else if (lang == "Korean")
        {
            KoreanButton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
    }
}
