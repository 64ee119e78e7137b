/*
 * Links the game to Weibo login and picture sharing. toLogin builds the OAuth authorize URL with
 * client id and redirect URI and passes it with the screen size to createWebBroser, which must be
 * assigned before the call. toShare shows the BlackBoard panel and starts the share coroutine,
 * which posts the text and image to the upload endpoint with GameMain.skey as access token. The
 * coroutine then reports the outcome and sends loading_game with false through MainFacade
 * notifications.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public class Weibo : MonoBehaviour
{
    public Action<int,int,string> createWebBroser;
    public Action<string> setTileRank;
    public Action<string>copyByWinphone;
    public Action<string> code;
    /// <summary>
    ///     为你的应用申请的appKey
    /// </summary>
    public const string APP_KEY = "YOUR_APP_KEY";

    /// <summary>
    ///     为你的应用申请的应用密匙
    /// </summary>
    public const string SECRET_KEY = "YOUR_APP_SECRET";

    /// <summary>
    ///     授权回调页,与你申请应用填写的回调页一致
    /// </summary>
    public const string REDIRECT_URL = "https://api.weibo.com/oauth2/default.html";

    /// <summary>
    ///     获取微博AccessToken的Url
    /// </summary>
    public const string URL = "https://api.weibo.com/oauth2/authorize";

    public const string GET_TOKEN_INFO = "https://api.weibo.com/oauth2/get_token_info";




    /// <summary>
    ///     过期时间属性
    /// </summary>
    public const string EXPIRE_IN = "expire_in";

    /// <summary>
    ///     sKEY属性信息
    /// </summary>
    public const string SKEY = "skey";

    public const string WRITE_WEIBO = "https://api.weibo.com/2/statuses/update.json";

    public static string WRITE_WEIBO_IMG = "https://upload.api.weibo.com/2/statuses/upload.json";


    /**
	*登陆获取token
	*/
	public void toLogin()
    {
        var url = new StringBuilder(URL);
		url.Append("?client_id=");
		url.Append(APP_KEY);
		url.Append("&redirect_uri=");
		url.Append(REDIRECT_URL);

        createWebBroser(Screen.width, Screen.height, url.ToString());
    }

    public void toShare(string info, byte[] imgbytes)
    {
        object[] args = { info, imgbytes };
        // Starting by name allows only one argument, so text and image travel together in the
        // object array.
        StartCoroutine("share",args);
        UILayer.dicPanels["BlackBoard"].SetActive(true);
    }
    IEnumerator share(object[] info)
    {
        var url = new StringBuilder(WRITE_WEIBO_IMG);
        url.Append("?access_token=");
        url.Append(GameMain.skey);
        // The status text is URL-escaped before it goes into the form field.
        string status = WWW.EscapeURL((string)info[0]);
        WWWForm wf = new WWWForm();
        wf.AddField("Method", "Post");
        wf.AddField("Enctype", "multipart/form-data");
        wf.AddField("status", status);
        wf.AddBinaryData("pic", (byte[])info[1]);

        Debug.Log(WRITE_WEIBO_IMG);
        WWW www = new WWW(url.ToString(), wf);
        // Waits until the request finishes; a non-null error means failure.
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error:" + www.error);
            MainFacade.instance.SendNotification("out_panel", "分享失败！");
        }
        else
        {
            MainFacade.instance.SendNotification("out_panel", "分享成功！");
            Debug.Log("成功");
        }
		// Sent after either outcome.
		MainFacade.instance.SendNotification("loading_game",false);
    }
}
