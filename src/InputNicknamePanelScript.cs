/*
 * Edits the player's nickname. Start shows the current name, decoded by Unicode2Chinese, or
 * placeholder text 1258 when the name is empty. changeName starts an endless run when the name is
 * unchanged; otherwise it stores the typed name on the shared user and saves that user to
 * PlayerPrefs.
 */
using UnityEngine;

public class InputNicknamePanelScript : MonoBehaviour
{
    public UIInput inputName;
    private User user;
    private void Awake()
    {
        MainData mainData = (MainData)(MainFacade.instance.RetrieveProxy("gamedata_proxy"));
        user = mainData.user;
    }

    void Start()
    {
        if (user.nickname.Equals(""))
        {
            inputName.label.text = I18N.text(1258);
        }
        else
        {
            inputName.value = EncapsulateUser.Unicode2Chinese(user.nickname);
        }
    }

    public void close()
    {
        MainFacade.instance.SendNotification("input_nickname_panel",false);
    }

    public void changeName()
    {
        // This is set before either branch, so endless mode is selected even when only the name is
        // saved.
        GameData.gameModelLimit = true;
        if (EncapsulateUser.Unicode2Chinese(user.nickname).Equals(inputName.value))
        {
            MainFacade.instance.SendNotification("use_strength",GameData.endless_str);
        }
        else{
            user.nickname = inputName.value;
            PlayerPrefs.SetString("user", JsonMapper.ToJson(user));
        }
    }

    void callBack(string json)
    {
        user = EncapsulateUser.encapsulation(json);
        MainFacade.instance.SendNotification("use_strength",GameData.endless_str);
    }
}
