/*
 * Registers or logs in a player with the game server at startup and reacts to the server's reply.
 * Start picks Reg when SaveManager holds no uid and Login otherwise. Both post a small JSON body
 * with an act code through DoPost, which runs the request on a background task. OnFinishGamePost
 * then reads the stream left in dataStream, saves a new uid after registration and notifies
 * StatServer. GetAlready and TimeOut expose the result to other code.
 */
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using LitJson;
using UnityEngine;

public class GameServer : MonoBehaviour
{
	public GameModel gameModel;

	/// <summary>
	/// Set in Awake to the most recently awakened GameServer.
	/// </summary>
	public static GameServer Instance { get; private set; }

	public static string gameUrl = "https://service.example/beetleD/android/game";

	public static bool GetAlready = false;

	public static bool TimeOut = false;

	private HttpWebRequest request;

	private HttpWebResponse response;

	private Stream dataStream;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		if (string.IsNullOrEmpty(SaveManager.Instance.uid))
		{
			Reg();
			return;
		}
		Login();
	}

	public void Reg()
	{
		JsonData jsonData = new JsonData();
		// Act 1 asks the server to register, so no uid is sent.
		jsonData["act"] = 1;
		byte[] bytes = Encoding.UTF8.GetBytes(jsonData.ToJson());
		DoPost(gameUrl, bytes);
	}

	public void Login()
	{
		JsonData jsonData = new JsonData();
		// Act 2 is a login and carries the stored uid.
		jsonData["act"] = 2;
		jsonData["uid"] = SaveManager.Instance.uid;
		byte[] bytes = Encoding.UTF8.GetBytes(jsonData.ToJson());
		DoPost(gameUrl, bytes);
	}

	private void DoPost(string url, byte[] bytes)
	{
		// The continuation sees only the outer task. It gets the worker's results through the
		// request, response and dataStream fields.
		U3D.Threading.Tasks.Task.Run(delegate
		{
			U3D.Threading.Tasks.Task.Run(delegate
			{
				try
				{
					// Assigned on the static ServicePointManager, so it affects every
					// HttpWebRequest in the process.
					ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(TrustCertificate);
					Debug.Log("GameServer url ::: " + url);
					request = (HttpWebRequest)WebRequest.Create(url);
					request.Method = "POST";
					request.Timeout = 5000;
					request.ContentLength = bytes.Length;
					using (Stream stream = request.GetRequestStream())
					{
						stream.Write(bytes, 0, bytes.Length);
					}
					response = (HttpWebResponse)request.GetResponse();
					dataStream = response.GetResponseStream();
				}
				catch (WebException ex)
				{
					// Only a timeout sets TimeOut. Other errors are just logged and leave
					// dataStream null.
					if (ex.Status == WebExceptionStatus.Timeout)
					{
						Debug.Log("GameServer download Timeout!!!");
						TimeoutCallback(request, timeout: true);
					}
					else
					{
						Debug.Log("GameServer download failed!NetWorkException: " + ex.Status);
					}
				}
			}).Wait();
		}).ContinueInMainThreadWith(OnFinishGamePost);
	}

	public void OnFinishGamePost(U3D.Threading.Tasks.Task t)
	{
		if (!t.IsCompleted)
		{
			return;
		}
		// A failed request ends here without changing GetAlready or TimeOut.
		if (dataStream == null)
		{
			Debug.Log("GameServer download fail!");
			return;
		}
		string responseText = new StreamReader(dataStream).ReadToEnd();
		Debug.Log("GameModel data:" + responseText);
		gameModel = JsonMapper.ToObject<GameModel>(responseText);
		int act = gameModel.act;
		string uid = gameModel.uid;
		string sync = gameModel.sync;
		Debug.Log("act:" + act + " uid:" + uid + " sync:" + sync);
		// Any nonzero act marks the exchange as done, even an unknown code that is then logged as
		// an error. Act 0 clears the flag.
		if (act != 0)
		{
			GetAlready = true;
			if (1 == act)
			{
				// Only the registration reply stores the uid, so the next Start goes to Login
				// instead of Reg.
				SaveManager.Instance.SaveUid(uid);
				StatServer.Instance.GameReg();
				return;
			}
			if (2 != act)
			{
				Debug.LogError("game act error:" + act);
				return;
			}
			StatServer.Instance.GameLogin();
		}
		else
		{
			GetAlready = false;
		}
	}

	private void TimeoutCallback(object state, bool timeout)
	{
		if (timeout)
		{
			HttpWebRequest httpWebRequest = state as HttpWebRequest;
			if (httpWebRequest != null)
			{
				httpWebRequest.Abort();
			}
			TimeOut = true;
		}
	}

	/// <summary>
	/// Accepts a server certificate only when validation reported no SSL policy errors.
	/// </summary>
	private static bool TrustCertificate(object sender, X509Certificate x509Certificate, X509Chain x509Chain, SslPolicyErrors sslPolicyErrors)
	{
		return sslPolicyErrors == SslPolicyErrors.None;
	}
}
