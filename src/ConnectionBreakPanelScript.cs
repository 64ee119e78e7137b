/*
 * Dialog shown when a request fails. retry removes the dialog and resends the stored url through
 * HttpResponse.retry with onResponse, so both must be set before it appears; exit quits the
 * application.
 */
using UnityEngine;

public class ConnectionBreakPanelScript : MonoBehaviour
{
	[HideInInspector]
	public string url;

	public HttpResponse.OnResponse onResponse;

	private void quitGame()
	{
		if (UILayer.dicPanels.ContainsKey("RankList"))
		{
			MainFacade.instance.SendNotification("back_main");
		}
		if (UILayer.dicPanels.ContainsKey("TujianPanel"))
		{
			MainFacade.instance.SendNotification("back_main");
		}
		MainFacade.instance.SendNotification("connection_panel", false);
		UILayer.removePanel("ConnectionBreakPanel");
		MainFacade.instance.SendNotification("loading_game", false);
	}

	public void exit()
	{
		Application.Quit();
	}

	public void retry()
	{
		UILayer.removePanel("ConnectionBreakPanel");
		HttpResponse.retry(onResponse, url);
	}
}
