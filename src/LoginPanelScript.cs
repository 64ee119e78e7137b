/*
 * Declares five button handlers whose bodies are empty, so calling any of them changes nothing.
 */
using UnityEngine;

public class LoginPanelScript : MonoBehaviour
{
    void register()
    {
    }
    void tryPlay()
    {
    }
    void login()
    {
    }

    void confirm()
    {
    }

    void toLogin()
    {
    }
}
