/*
 * Posts a form to a fixed gateway address from a throwaway GameObject and hands the reply text to
 * a callback. send creates the object, adds this component and calls sendRequest, which stores the
 * name and arguments and starts the createRequest coroutine. When the reply arrives, createRequest
 * clears the shared lock, calls back and destroys the object. getNewUrl builds a signed query
 * string from a URL.
 */
using UnityEngine;
using System.Collections;
using Alexis.WindowsPhone.Social.Helper;

public class HttpPost : MonoBehaviour
{
    #region PUBLIC VARIABLES
    public const string REQUEST_URL = "http://192.168.1.167:8000/gateway_post_shell/";
    public int count;
    #endregion

    #region PRIVATE VARIABLES
    /// <summary>
    /// Static, so one flag is shared by every instance; send raises it and createRequest lowers it
    /// after the reply.
    /// </summary>
    private static bool requestLock = false;
    private string _name;
    private object[] _args;
    #endregion

    #region DELEGATES
    public delegate void OnResponse(string json);
    #endregion

    #region PUBLIC FUNCTIONS
    /// <summary>
	/// 发送请求
	/// </summary>
    public static void send(string name, OnResponse callBack, params object[] args)
    {
        requestLock = true;
        GameObject go = new GameObject();
        go.name = name;
        HttpPost request = go.AddComponent<HttpPost>();
        request.sendRequest(name, callBack, args);
    }
    #endregion

    #region PRIVATE FUNCTIONS
    private void sendRequest(string name, OnResponse callBack, params object[] args)
    {
        _args = args;
        Debug.Log("_args:" + _args);
        _name = name;
        // A coroutine started by name takes only one argument, so the callback travels as that
        // argument while the name and args go through fields.
        StartCoroutine("createRequest", callBack);
    }

    private IEnumerator createRequest(OnResponse callBack)
    {
        
        WWWForm form = new WWWForm();
        // The "bind" field always carries this fixed JSON array of two loginMember calls.
        string args = "[{\"fun\":\"loginMember\",\"args\":{\"code\":1,\"seq_id\":1}},{\"fun\":\"loginMember\",\"args\":{\"code\":1,\"seq_id\":1},\"get\":[[\"data\",\"skey\"],[\"data\"]]}]";

        form.AddField("Method", "Post");
        form.AddField("bind", args);
        Debug.Log("request:" + form.ToString());

        WWW www = new WWW(REQUEST_URL, form);
        yield return www;
        
         
        requestLock = false;
        count++;
        if (www.error != null)
        {
            Debug.LogError("Http Request Error:" + www.error);
            // On any transport error the callback gets the literal text "error" instead of a body,
            // so callers must test for it.
            callBack("error");
        }
        else
        {
            callBack(www.text);
        }
        Destroy(gameObject);
    }
    private string getNewUrl(string input)
    {
        string[] parts = input.Split('?');
        // A URL with no '?' makes parts[1] throw IndexOutOfRangeException.
        string[] pairs = parts[1].Split('&');
        string param = "";
        // Sorting makes the signature independent of parameter order: "x/p?b=2&a=1" gives key
        // "a=1b=2" plus the sign key, and returns "x/p?a=1&b=2&sig=" followed by that key's MD5.
        System.Array.Sort(pairs);

        string key = "";
        foreach (var item in pairs)
        {
            key = key + item;
        }
        for (int i = 0; i < pairs.Length; i++)
        {
            if (i > 0)
            {
                param = param + "&" + pairs[i];
            }
            else
            {
                param = param + "?" + pairs[i];
            }
        }

        key = key + "YOUR_SIGN_KEY";
        string md5 = MD5.GetMd5String(key);
        param = parts[0] + param + "&sig=" + md5;
        return param;
    }
    #endregion
}
