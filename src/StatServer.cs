/*
 * Sends analytics events as comma-separated log lines posted over HTTPS, along with a periodic
 * sync heartbeat. Most event methods first need a stored uid; without one they ask GameServer to
 * register instead, and the event itself is not sent. With a uid, a method builds a line from the
 * event name, shared device and player columns and up to nine extra fields. It wraps the line in
 * JSON and posts it on a background task, and the result is checked back on the main thread.
 * Instance is set in Awake, so other scripts can reach it only after this object has awoken.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using U3D.Threading.Tasks;
using System.Net.Security;

public class StatServer : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake; a later instance replaces an earlier one.
	/// </summary>
	public static StatServer Instance { get; private set; }

	/// <summary>
	/// Shared by every post; a successful response sets it, and OnFinishStatPost treats null as
	/// failure.
	/// </summary>
	private Stream dataStream;

	/// <summary>
	/// Seconds before the first heartbeat.
	/// </summary>
	private float heartBeatStartTime = 2;
	private float heartBeatRateTime = 10;
	/// <summary>
	/// Starts at 0, so the first sync fires as soon as the start delay runs out and then every
	/// heartBeatRateTime seconds, at about 2, 12 and 22 s.
	/// </summary>
	private float heartBeatTimer = 0;

	void Awake(){
		Instance = this;
	}

	void Start(){ 
		NativeBridge.GetIDFA();
		GameStart ();
	}
	

	void Update () {
		heartBeatStartTime -= Time.deltaTime;
		if (heartBeatStartTime <= 0) {
			heartBeatTimer -= Time.deltaTime;
			if (heartBeatTimer <= 0) {
				heartBeatTimer = heartBeatRateTime;
				GameSync ();
			}
		}
	}

	//启动log
	public void GameStart(){
		// Sent without the uid check the other events make; Start calls it at launch.
		string log = GetCommonLog("Start",SaveManager.Instance.uid,"","","","","","","","","");
		StatHttpPost (url, log);
	}

	//注册log
	public void GameReg(){
		// Without a uid, the registration request goes out instead and this event is dropped, not
		// queued.
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("Reg",SaveManager.Instance.uid,"","","","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//游戏登录log
	public void GameLogin(){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("Login",SaveManager.Instance.uid,"","","","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//同步log
	public void GameSync(){
		// Sends only when a game model exists with a non-empty sync value.
		if (GameServer.Instance.gameModel != null) {
			if (!string.IsNullOrEmpty(GameServer.Instance.gameModel.sync)) {
				string log = GetCommonLog ("Sync", SaveManager.Instance.uid, GameServer.Instance.gameModel.sync, "", "", "", "", "", "", "", "");
				StatHttpPost (url, log);
			}
		}
	}

	//开始游戏log
	public void BeginGame(int mode){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("BeginGame",SaveManager.Instance.uid,mode.ToString(),"","","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//结束游戏log
	public void EndGame(int mode,int rank){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("EndGame",SaveManager.Instance.uid,mode.ToString(),rank.ToString(),"","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//付费成功log
	public void PaySucc(int pay,int source){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("PaySucc",SaveManager.Instance.uid,pay.ToString(),source.ToString(),"","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//游戏续关卡log
	public void ContinueGame(int mode){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("ContinueGame",SaveManager.Instance.uid,mode.ToString(),"","","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//游戏修改昵称log
	public void NickName(string nickName){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			// The nickname is sent as Base64 of its UTF-8 bytes, so commas in it cannot split the
			// comma-separated line.
			string enNickName = Convert.ToBase64String(Encoding.UTF8.GetBytes(nickName));
			string log = GetCommonLog("NickName",SaveManager.Instance.uid,enNickName,"","","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//游戏强化log
	public void Strengthen(int type,int level){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("Strengthen",SaveManager.Instance.uid,type.ToString(),level.ToString(),"","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//游戏金币消耗log
	public void GoldOut(int type,int count){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("GoldOut",SaveManager.Instance.uid,type.ToString(),count.ToString(),"","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//游戏金币获得log
	public void GoldCost(int type,int count){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("GoldCost",SaveManager.Instance.uid,type.ToString(),count.ToString(),"","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//看广告log
	public void AdVideo(int videoSource){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("AdVideo",SaveManager.Instance.uid,videoSource.ToString(),"","","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//看广告成功log
	public void AdVideoSucc(int videoSource){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("AdVideoSucc",SaveManager.Instance.uid,videoSource.ToString(),"","","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//插屏显示log
	public void AdInsertShow(){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("AdInsertShow",SaveManager.Instance.uid,"","","","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//插屏显示成功log
	public void AdInsertShowSucc(){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("AdInsertShowSucc",SaveManager.Instance.uid,"","","","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//加载插屏
	public void AdInsertLoad(){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("AdInsertLoad",SaveManager.Instance.uid,"","","","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//加载插屏成功
	public void AdInsertLoadSucc(){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("AdInsertLoadSucc",SaveManager.Instance.uid,"","","","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//加载插屏失败
	public void AdInsertLoadFailed(){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("AdInsertLoadFailed",SaveManager.Instance.uid,"","","","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//插屏冷却
	public void AdInsertCD(){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("AdInsertCD",SaveManager.Instance.uid,"","","","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//无插屏显示
	public void AdInsertNone(){
		if (string.IsNullOrEmpty(SaveManager.Instance.uid)) {
			GameServer.Instance.Reg ();
		} else {
			string log = GetCommonLog("AdInsertNone",SaveManager.Instance.uid,"","","","","","","","","");
			StatHttpPost (url, log);
		}
	}

	//获取公共日志
	private string GetCommonLog(string logName,string uid,string extend1,string extend2,string extend3,string extend4,string extend5,string extend6,string extend7,string extend8,string extend9){
		string commonColumn = GetCommonColumn (uid);
		// Produces 20 comma-separated fields: event name, ten common columns, then nine extras;
		// e.g. EndGame(2, 3) gives "EndGame,<common>,2,3" followed by seven empty fields.
		return string.Format ("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}",logName,commonColumn,extend1,extend2,extend3,extend4,extend5,extend6,extend7,extend8,extend9);
	}

	//公共参数
	private string GetCommonColumn(string uid){
		// Ten columns in order: app version, fixed platform, distribute and enter IDs, IDFA, uid,
		// game ID, player level and two empty fields.
		string version = Application.version;
		string platform = "1";
		string distribute = "1";
		string enterID = "0";
		string IDFA = NativeBridge.GetIDFA();
		// An empty IDFA is sent as 0, so the column is never blank.
		if ("".Equals (IDFA)) {
			IDFA = "0";
		}
		string GameID = "0";
		string ExpLevel = SaveManager.Instance.playerLevel.ToString ();
		string govLevel = "";
		string privilege = "";
		return string.Format ("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}",version,platform,distribute,enterID,IDFA,uid,GameID,ExpLevel,govLevel,privilege);
	}

	private void StatHttpPost(string url, string log)
	{    
		// The request body is a JSON object whose single log key holds the line.
		JsonData data = new JsonData ();
		data ["log"] = log;
		var bytes = Encoding.UTF8.GetBytes (data.ToJson());
		// The outer task only completes after the inner one does. Its continuation then runs
		// OnFinishStatPost on the main thread.
		Task.Run(() => 
			{
				Task.Run(() => 
				{
					HttpWebRequest request = null;
					try 
					{
						// ServicePointManager is process-wide, so this callback applies to every
						// HTTPS request the app makes, not only this one.
						ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(TrustCertificate);
						// request and response are this post's own; dataStream is an instance
						// field shared by every post in flight.
						request = HttpWebRequest.Create(url) as HttpWebRequest;
						request.Method = "POST";
						// 5000 ms limit on getting the request stream and the response.
						request.Timeout = 5000;
						request.ContentLength = bytes.Length;

						// The optional debug proxy is given as host:port; e.g. host:8888 splits
						// into the host and port 8888. A value with no colon or a non-numeric port
						// throws here, and only WebException is caught below.
						if(!string.IsNullOrEmpty(SaveManager.Instance.debugProxyAddress))
						{
							Debug.Log("打点启用代理:" + SaveManager.Instance.debugProxyAddress);
							string[] hostAndPort;
							hostAndPort = SaveManager.Instance.debugProxyAddress.Split (new char[1] {':'});
							request.Proxy = new WebProxy(hostAndPort[0],int.Parse(hostAndPort[1]));
						}
							
						// The body is written and its stream closed before GetResponse sends the
						// request.
						using (Stream writer = request.GetRequestStream()) {
							writer.Write(bytes,0,bytes.Length);
						}

						// The response is disposed when this block ends; afterwards only the
						// non-null reference in dataStream is used, as the success mark.
						using (HttpWebResponse response = request.GetResponse() as HttpWebResponse) {
							dataStream = response.GetResponseStream();
						}
						
					}
					catch (WebException ex)
					{
						// A timeout aborts the request and raises the static TimeOut flag; other
						// web errors are only logged.
						if (ex.Status == WebExceptionStatus.Timeout)
						{
							Debug.Log("StatServer download Timeout!!!");
							TimeoutCallback(request, true);
						}
						else
						{
							Debug.Log("StatServer download failed!NetWorkException: " + ex.Status);
						}
					}
				}).Wait();
			}).ContinueInMainThreadWith(OnFinishStatPost);
	}

	/// <summary>
	/// Runs on the main thread after the post task; logs a failure only while dataStream is still
	/// null.
	/// </summary>
	public void OnFinishStatPost (Task t)
	{
		if (t.IsCompleted) {
			if (dataStream == null) {
				Debug.Log ("StatServer download fail!");
			}
		}
	}

	// Abort the request if the timer fires.
	private void TimeoutCallback(object state, bool timeout)
	{	
		// With timeout false nothing happens; a state that is not an HttpWebRequest skips the
		// abort but still sets TimeOut.
		if (timeout)
		{
			HttpWebRequest request = state as HttpWebRequest;
			if (request != null)
			{
				request.Abort();
			}
			TimeOut = true;
		}
	}

	/// <summary>
	/// 证书认证回调
	/// </summary>
	/// <param name="sender">发送这</param>
	/// <param name="x509Certificate">证书实例</param>
	/// <param name="x509Chain">x509链</param>
	/// <param name="sslPolicyErrors">错误原因</param>
	/// <returns></returns>
	private static bool TrustCertificate(object sender, X509Certificate x509Certificate, X509Chain x509Chain, SslPolicyErrors sslPolicyErrors)
	{
		// Accepts a server certificate only when validation reported no policy errors.
		return sslPolicyErrors == SslPolicyErrors.None;
	}

	/// <summary>
	/// Endpoint that every event post goes to.
	/// </summary>
	public static string url = "https://stats.example/beetleD/android/log";

	/// <summary>
	/// Set by TimeoutCallback; nothing here clears it.
	/// </summary>
	public static bool TimeOut = false;
}
