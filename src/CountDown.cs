/*
 * Refills the player's strength by one point every 180 s, up to strength_ceiling. startTime loads
 * the user from the "gamedata_proxy" proxy, and begin adds the points earned since strength_time.
 * InvokeTime then ticks every second and sends "count_down" with the seconds left and the current
 * strength. OnApplicationFocus restarts this when the MainMap panel is open and stops it
 * otherwise.
 */
using System;
using UnityEngine;

public class CountDown : MonoBehaviour
{
	private int second;

	private int strength;

	private User user;

	private string lastTime;

	private int strengthCeiling;

	public void startTime(User data)
	{
		// The data argument is ignored, and the user is always loaded again from the proxy.
		this.invokeGetUser();
	}

	private void invokeGetUser()
	{
		this.user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;
		if (this.user != null)
		{
			this.strengthCeiling = this.user.strength_ceiling;
		}
		this.begin();
	}

	private void begin()
	{
		this.strength = this.user.strength;
		Debug.Log("strength=" + this.strength);
		if (this.strength < this.strengthCeiling)
		{
			// The old repeat is cancelled first, because InvokeRepeating would otherwise stack a
			// second ticker on each restart.
			this.cancelTime();
			TimeSpan timeSpan = DateTime.Now.Subtract(DateTime.Parse(this.user.strength_time));
			// This gives the total whole seconds elapsed, so 1 day, 2 min and 5 s gives 86525.
			this.second = timeSpan.Days * 24 * 3600 + timeSpan.Hours * 60 * 60 + timeSpan.Minutes * 60 + timeSpan.Seconds;
			if (this.second / 180 > 0)
			{
				// One point per full 180 s, capped at the ceiling: 400 s gives +2 points and the
				// next one in 140 s.
				this.strength += this.second / 180;
				this.second = 180 - this.second % 180;
				if (this.strength > this.strengthCeiling)
				{
					this.strength = this.strengthCeiling;
				}
				if (this.user != null)
				{
					// strength_time moves to when the last point was earned, so the next start keeps
					// the part of the cycle already run.
					this.user.strength_time = DateTime.Now.AddSeconds(this.second - 180).ToString();
					this.user.strength = this.strength;
				}
			}
			else
			{
				// If less than one cycle has passed, the rest of the cycle remains, so 50 s
				// elapsed leaves 130 s.
				this.second = 180 - this.second;
			}
			base.InvokeRepeating("InvokeTime", 0f, 1f);
		}
		else
		{
			// At or above the ceiling, a full 180 s is reported and no timer runs.
			MainFacade.instance.SendNotification("count_down", new object[]
			{
				180,
				this.strength
			});
			this.cancelTime();
		}
	}

	/// <summary>
	/// Once per calendar day, and only if a revive was bought, the saved time is renewed and
	/// reviceTimes is reset to 3. An unreadable saved time parses to the minimum date, which also
	/// triggers a reset.
	/// </summary>
	private void resetReviveTimes()
	{
		if (PlayerPrefs.GetInt("isBuyRevive") != 0)
		{
			string savedTime = PlayerPrefs.GetString("revive_time");
			DateTime lastRevive = default(DateTime);
			DateTime.TryParse(savedTime, out lastRevive);
			if (DateTime.Now.Date > lastRevive.Date)
			{
				PlayerPrefs.SetString("revive_time", DateTime.Now.ToString());
				PlayerPrefs.SetInt("reviceTimes", 3);
			}
		}
	}

	public void cancelTime()
	{
		base.CancelInvoke("InvokeTime");
	}

	private void InvokeTime()
	{
		this.second--;
		object[] data = new object[2];
		// When the countdown runs out, one point is added, the user is loaded again and the cycle
		// restarts at 180. The ticker stops once the ceiling is reached.
		if (this.second <= 0)
		{
			this.user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;
			if (this.strength < this.strengthCeiling) this.strength++;
			this.second = 180;
			if (this.strength >= this.strengthCeiling)
			{
				this.cancelTime();
			}
			this.user.strength = this.strength;
			this.user.strength_time = DateTime.Now.ToString();
		}
		// At the ceiling the display gets a full 180 s and not the internal count.
		if (this.strength < this.strengthCeiling)
		{
			data[0] = this.second;
		}
		else
		{
			data[0] = 180;
		}
		data[1] = this.strength;
		MainFacade.instance.SendNotification("count_down", data);
	}

	private void OnApplicationFocus(bool isFocus)
	{
		if (isFocus && UILayer.dicPanels.ContainsKey("MainMap"))
		{
			this.startTime(null);
		}
		else
		{
			this.cancelTime();
		}
	}
}
