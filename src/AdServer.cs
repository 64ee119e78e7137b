/*
 * Fetches an ad configuration once at startup. Start posts the app version as JSON to adUrl,
 * GetAdConfPost sends it on a background task, and OnFinishAdConfigDownload parses the reply into
 * the static adConf. The worker and the finish handler share state only through the request,
 * response and dataStream fields, so the handler reads whatever stream the worker left there. The
 * static flags adConfigGetAlready and TimeOut report the outcome to other code.
 */
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using LitJson;
using UnityEngine;

public class AdServer : MonoBehaviour
{
	/// <summary>
	/// Filled by OnFinishAdConfigDownload and stays null until a reply has been parsed.
	/// </summary>
	public static AdConf adConf;

	public string Version = "1.0.0";

	public static string adUrl = "https://service.example/minigame/beetleB";

	public static bool adConfigGetAlready = false;

	public static bool TimeOut = false;

	private HttpWebRequest request;

	private HttpWebResponse response;

	private Stream dataStream;

	private void Start()
	{
		// Overwrites the inspector value, so the version sent is the build's Application.version.
		// The body is a one-key object such as {"version":"1.0.0"}.
		Version = Application.version;
		JsonData jsonData = new JsonData();
		jsonData["version"] = Version;
		string json = jsonData.ToJson();
		Debug.Log("s:" + json);
		byte[] bytes = Encoding.UTF8.GetBytes(json);
		GetAdConfPost(adUrl, bytes);
	}

	private void GetAdConfPost(string url, byte[] bytes)
	{
		// The outer task only waits on the inner one, so the continuation runs after the request
		// has finished or failed. It receives the outer task, not the response.
		U3D.Threading.Tasks.Task.Run(delegate
		{
			U3D.Threading.Tasks.Task.Run(delegate
			{
				try
				{
					// Assigned on the static ServicePointManager, so it applies to every
					// HttpWebRequest in the process, not just this one.
					ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(TrustCertificate);
					Debug.Log("AdConfig download url ::: " + url);
					request = (HttpWebRequest)WebRequest.Create(url);
					request.Method = "POST";
					request.Timeout = 5000;
					request.ContentLength = bytes.Length;
					// The debug proxy must be written as host:port, and the port goes through
					// int.Parse. Only WebException is caught below.
					if (!string.IsNullOrEmpty(SaveManager.Instance.debugProxyAddress))
					{
						Debug.Log("\u6253\u70b9\u542f\u7528\u4ee3\u7406:" + SaveManager.Instance.debugProxyAddress);
						string[] hostAndPort = SaveManager.Instance.debugProxyAddress.Split(':');
						request.Proxy = new WebProxy(hostAndPort[0], int.Parse(hostAndPort[1]));
					}
					using (Stream stream = request.GetRequestStream())
					{
						stream.Write(bytes, 0, bytes.Length);
					}
					response = (HttpWebResponse)request.GetResponse();
					dataStream = response.GetResponseStream();
				}
				catch (WebException ex)
				{
					// A timeout aborts the request and raises TimeOut at once. Other network
					// errors are only logged and leave dataStream null for the finish handler.
					if (ex.Status == WebExceptionStatus.Timeout)
					{
						Debug.Log("AdConfig download Timeout!!!");
						TimeoutCallback(request, timeout: true);
					}
					else
					{
						Debug.Log("AdConfig download failed!NetWorkException: " + ex.Status);
					}
				}
			}).Wait();
		}).ContinueInMainThreadWith(OnFinishAdConfigDownload);
	}

	public void OnFinishAdConfigDownload(U3D.Threading.Tasks.Task t)
	{
		if (!t.IsCompleted)
		{
			return;
		}
		// Reached for any failed download, so TimeOut is set here even when the error was not a
		// timeout.
		if (dataStream == null)
		{
			Debug.Log("AdConfig download fail!");
			TimeOut = true;
			return;
		}
		string responseText = new StreamReader(dataStream).ReadToEnd();
		Debug.Log("AdConfig data:" + responseText);
		adConf = JsonMapper.ToObject<AdConf>(responseText);
		string bannerAd = adConf.bannerAd;
		string screenAd = adConf.screenAd;
		Debug.Log("adConf bannerAd:" + bannerAd);
		Debug.Log("adConf screenAd:" + screenAd);
		// An empty bannerAd counts as no usable config. The flag stays false and the season switch
		// is not saved.
		if (string.IsNullOrEmpty(bannerAd))
		{
			adConfigGetAlready = false;
			return;
		}
		adConfigGetAlready = true;
		// seasonSwitch arrives as a string and must parse as an int.
		SaveManager.Instance.SaveSeasonSwitch(int.Parse(adConf.seasonSwitch));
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
