/*
 * Runs GET requests to the Java back end, each on its own temporary GameObject, and fetches the
 * current date from a time service. sendByJava and retry start nothing while the static lock is
 * held; otherwise they show the connection panel, put the URL in sb and start createRequest.
 * createRequest records the request for resending, starts a one-second timeout counter and waits
 * for the reply. Whichever comes first, the reply or connectTime's timeout, frees the lock, calls
 * back and destroys the object. The time request uses no lock or panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using Alexis.WindowsPhone.Social.Helper;


public class HttpResponse : MonoBehaviour { 

	#region PUBLIC VARIABLES
	public const string timeURL = "http://www.beijing-time.org/time.asp"; 		/// 时间
	public static string JAVA_URL = "http://203.0.113.10/DayDayUpManage/"; 		/// java后台
	public const string APP_KEY = "YOUR_APP_KEY";//正式的 -- 内服

	public const string FLEAS_MARKET = "http://tieba.baidu.com/f?kw=%C5%DD%C5%DD%B7%C9&fr=index"; //外服贴吧
	public const string FLEAS_MARKET2 = @"https://www.facebook.com/groups/gobubblego/"; //外服facebook
	
	public const string VALBEVO_URL = "http://api.gamegateway.example/index.php?m=api";

	#endregion

	#region PRIVATE VARIABLES
	/// <summary>
	/// Shared by every instance, so only one Java request runs at a time; a call made while it is
	/// set is dropped and its callback never runs.
	/// </summary>
	private static bool requestLock = false;
	#endregion

	#region DELEGATES
	public delegate void OnResponse(string json);
	public delegate void OnResponseTime(DateTime timeinfo);
	#endregion


	public static string LAST_REQUEST = "";
	public static OnResponse LAST_CALLBACK;
	public int count;

	private OnResponse _callback;
	private StringBuilder sb;
	/// <summary>
	/// Counts connectTime ticks; it starts from zero for each request because each request has its
	/// own component.
	/// </summary>
	private float checkTime;
	#region PUBLIC FUNCTIONS

	/// <summary>
	/// 发送请求
	/// </summary>
	public static void sendByJava(string name, OnResponse callBack, params object[] args) {
		if (!requestLock) {
			MainFacade.instance.SendNotification("connection_panel", true);
			requestLock = true;
			GameObject go = new GameObject();
			go.name = name;
			HttpResponse request = go.AddComponent<HttpResponse>();
			request.sendRequestByJava(name, callBack, args);
		}
	}

	private void sendRequestByJava(string name, OnResponse callBack, object[] args){
		sb = new StringBuilder(JAVA_URL);
		sb.Append (name);
		// Each argument is appended through ToString, so callers pass ready "key=value" text: name
		// "a.html" with args "uid=5","n=2" gives JAVA_URL + "a.html?uid=5&n=2".
		for(int i =0;i<args.Length;i++){
			if(i==0){
				sb.Append("?");
				sb.Append(args[i]);
			} else {
				sb.Append("&");
				sb.Append(args[i]);
			}
		}
		StartCoroutine("createRequest", callBack);
	}

    /// <summary>
    /// Takes a full URL, such as LAST_REQUEST, and sends it unchanged.
    /// </summary>
    public static void retry(OnResponse callBack, string url)
    {
        if (!requestLock)
        {
            MainFacade.instance.SendNotification("connection_panel", true);
            requestLock = true;
            GameObject go = new GameObject();
            go.name = url;
            HttpResponse request = go.AddComponent<HttpResponse>();
            request.retryRequest(callBack, url);
        }
    }

    private void retryRequest(OnResponse callBack, string url)
    {
        sb = new StringBuilder(url);
        StartCoroutine("createRequest", callBack);
    }

	/// <summary>
	/// Runs once a second. After more than 20 ticks it ends the request as an error does: it frees
	/// the lock, reports "continue" and hides the panel, and a late answer calls back no more.
	/// </summary>
	private void connectTime(){ //超时处理
		EditorDebug.Log ("checkTime"+checkTime);

		checkTime++;
		if (checkTime>20) {
			CancelInvoke("connectTime");
			StopCoroutine("createRequest");
			requestLock = false;
			_callback("continue");
			MainFacade.instance.SendNotification ("connection_panel", false);
			Destroy (this.gameObject);
		}
	}

	private IEnumerator createRequest(OnResponse callBack){
		_callback = callBack;
		// Kept so that a connection break sent without a body can resend this request.
		LAST_REQUEST = sb.ToString (); LAST_CALLBACK = callBack;
		Debug.Log ("http request: "+sb.ToString ());
		WWW www = new WWW(sb.ToString());

		// The first tick runs at once, so checkTime passes 20 on the 21st call, about 20 seconds
		// after the request starts.
		InvokeRepeating("connectTime", 0,1);

		yield return www;
		// The lock is freed only after this extra 0.2 s pause, so no new request can start during
		// it.
		yield return new WaitForSeconds(0.2f);
		requestLock = false;
		count++;
		if (www.error != null) {
			callBack("continue");
			// Only the error path hides the connection panel here; on success this method leaves
			// it shown.
			MainFacade.instance.SendNotification ("connection_panel", false); //接入网络大弹窗
		} else {
			callBack(www.text);
		}
		// Destroying the object also stops the repeating connectTime, so no timeout fires after a
		// reply.
		Destroy (this.gameObject);
	}


	private string getNewUrl(string input)
	{
		string[] parts = input.Split('?');
		string[] pairs = parts [1].Split ('&');
		string param = "";
		Array.Sort (pairs);

		string key = "";
		foreach (var item in pairs) {
			key = key + item;
		}
		for (int i = 0; i < pairs.Length; i++) {
			if (i > 0) {
				param = param + "&" + pairs [i];
			} else {
				param = param + "?" + pairs [i];
			}
		}

		key = key + "YOUR_SIGN_KEY";
		string md5 = MD5.GetMd5String (key);
		param = parts [0] + param + "&sig=" + md5;
		return param;
	}

    #endregion

    #region TIME

    //服务器请求时间
    /// <summary>
	/// Sends the current time.
	/// </summary>
	/// <param name="timeInfo">Time info.</param>
	public static void sendCurrentTime(OnResponseTime timeInfo){
		GameObject go = new GameObject();
		go.name = "time";
		HttpResponse time = go.AddComponent<HttpResponse>();
		time.getCurrentTime(timeInfo);
	}

	/// <summary>
	/// Gets the current time.
	/// </summary>
	/// <param name="timeInfo">Time info.</param>
	private void getCurrentTime(OnResponseTime timeInfo){
		sb = new StringBuilder(timeURL);
		StartCoroutine ("timeRequest", timeInfo);
	}

	private IEnumerator timeRequest(OnResponseTime timeInfo){
		WWW www = new WWW (sb.ToString ());
		yield return www;
		if(www.error != null){
			// On error only a log line is written, and timeInfo is never called.
			Debug.LogError("Time Request Error:"+www.error);
		}else{
			Debug.Log("Time Response:"+www.text);
			// The reply is split on ';' and fields 1 to 3 are read as year, month and day from the
			// text after each '='. The time of day is dropped, so the DateTime is at midnight. A
			// short or malformed reply throws, and then no callback runs.
			string[] dateInfo = www.text.Split(';');
			int y = int.Parse(dateInfo[1].Substring(dateInfo[1].IndexOf("=")+1));
			int m = int.Parse(dateInfo[2].Substring(dateInfo[2].IndexOf("=")+1));
			int d = int.Parse(dateInfo[3].Substring(dateInfo[3].IndexOf("=")+1));
			DateTime currentTime = new DateTime (y,m,d); 
			timeInfo(currentTime);
		}
		Destroy (this.gameObject);
	}
    #endregion
}
