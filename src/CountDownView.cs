/*
 * Counts down once per second and hands a callback a "m:s" text and the seconds left. The first
 * tick comes at once and already counts one second down, so begin(90) first reports "1:29" with
 * 89. Seconds are not zero-padded, so 65 shows as "1:5". The last report is "0".
 */
using UnityEngine;

public class CountDownView : MonoBehaviour
{
	public delegate void callBackTime(string time, int remainSecond);

	private int _second;

	private CountDownView.callBackTime _cbt;

	public void cancel()
	{
		base.CancelInvoke("run");
	}

	public void begin(int second, CountDownView.callBackTime cbt)
	{
		base.CancelInvoke("run");
		this._second = second;
		this._cbt = cbt;
		base.InvokeRepeating("run", 0f, 1f);
	}

	private void run()
	{
		this._second--;
		string minutes = (this._second / 60 > 0) ? (this._second / 60 + ":") : "";
		string seconds = (this._second % 60).ToString();
		string time = minutes + seconds;
		this._cbt(time, this._second);
		if (this._second <= 0)
		{
			base.CancelInvoke("run");
		}
	}
}
