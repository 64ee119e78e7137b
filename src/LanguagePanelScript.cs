/*
 * Lets the player pick English, simplified or traditional Chinese. Start offers the close button
 * only when a language is already saved, and disables the button of the current language. Each
 * choice goes through setLanguage, which saves the code, reloads tujian data, reinitialises the
 * community SDK and closes the panel.
 */
using UnityEngine;

public class LanguagePanelScript : MonoBehaviour
{
    public UIButton englishBtn;
    public UIButton simpleBtn;
    public UIButton traditionalBtn;
    public GameObject closeBtn;

    void Start()
    {
        if (!PlayerPrefs.GetString("language").Equals(""))
        {
            closeBtn.SetActive(true);
        }
        switch (I18N.language)
        {
            case "en_US":
                englishBtn.isEnabled = false;
                break;
            case "zh_CN":
                simpleBtn.isEnabled = false;
                break;
            case "zh_TW":
                traditionalBtn.isEnabled = false;
                break;
        }
    }

    void english()
    {
        setLanguage("en_US");
    }

    void simple()
    {
        setLanguage("zh_CN");
    }

    void traditional()
    {
        setLanguage("zh_TW");
    }

    void setLanguage(string encode)
    {
        // On the first choice, the language is set before text 1126 is read, so the saved name is
        // in the chosen language.
        if (PlayerPrefs.GetString("language").Equals(""))
        {
            I18N.language = encode;
            PlayerPrefs.SetString("name", I18N.text(1126));
        }
        PlayerPrefs.SetString("language",encode);
        I18N.language = encode;
        LevelArrayJson.getTujian(true);
        CommunitySDK.init();
        MainFacade.instance.SendNotification("change_language", false);
    }

    void close()
    {
        MainFacade.instance.SendNotification("change_language",false);
    }
}
