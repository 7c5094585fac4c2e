/*
 * Shows one of three localized strings on a Text component according to the saved "Language"
 * preference: 0 is English, 1 Russian, 2 Chinese, and any other value English. A flag button can
 * toggle that preference between 0 and 1 for every controller in the scene. Start and OnEnable
 * read the preference, while Set writes it and passes the new value to the other controllers
 * through SetLanguage.
 */
using UnityEngine;
using UnityEngine.UI;
public class LocalisationController : MonoBehaviour
{
    //Main Menu
    public Sprite FLAG_RU;
    public Sprite FLAG_EN;
    public Image IMG_FLAG;
    public string englishText;
    public string russianText;
    public string chineseText;
    public int language;
    private Text TXT;
    // Use this for initialization
    void Start()
    {

        TXT = GetComponent<Text>();
        // A missing key reads as 0, so a first run shows English.
        language = PlayerPrefs.GetInt("Language");
        if (language == 0)
        {
            if (IMG_FLAG != null)
            {
                IMG_FLAG.sprite = FLAG_EN;
            }
            TXT.text = englishText;
        }
        else if (language == 1)
        {
            if (IMG_FLAG != null)
            {
                IMG_FLAG.sprite = FLAG_RU;
            }
            TXT.text = russianText;
        }
        else if (language == 2)
        {
            // There is no flag sprite for Chinese, so the flag image keeps whatever it showed
            // before.
            TXT.text = chineseText;
        }
        else
        {
            TXT.text = englishText;
        }
    }
    void OnEnable()
    {
        int languageOnEnable = PlayerPrefs.GetInt("Language");
        SetLanguage(languageOnEnable);
    }
    /// <summary>
    /// Only the preference values 0 and 1 are toggled; when it holds 2 or any other value, nothing
    /// changes.
    /// </summary>
    public void Set()
    {
        //Главное меню
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            PlayerPrefs.SetInt("Language", 1);

            IMG_FLAG.sprite = FLAG_RU;
            LocalisationController[] lang = GameObject.FindObjectsOfType<LocalisationController>();

            for (int i = 0; i < lang.Length; i++)
            {
                // Controllers are matched by GameObject name, so this one and any other with the
                // same name are skipped.
                if (lang[i].name != transform.name)
                {
                    lang[i].SetLanguage(1);
                }

            }
        }
        else if (PlayerPrefs.GetInt("Language") == 1)
        {
            PlayerPrefs.SetInt("Language", 0);
            IMG_FLAG.sprite = FLAG_EN;
            LocalisationController[] lang = GameObject.FindObjectsOfType<LocalisationController>();

            for (int i = 0; i < lang.Length; i++)
            {
                if (lang[i].name != transform.name)
                {
                    lang[i].SetLanguage(0);
                }

            }
        }
    }
    public void SetLanguage(int language)
    {
        if (language == 0)
        {
            TXT.text = englishText;
        }
        else if (language == 1)
        {
            TXT.text = russianText;
        }
        else if (language == 2)
        {
            TXT.text = chineseText;
        }
        else
        {
            TXT.text = englishText;
        }
    }
}
