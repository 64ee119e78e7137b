/*
 * Three parallel tables of seven entries, one per day index 0 to 6: a type, a localized title and
 * a reward count.
 */
using UnityEngine;

public class DailyRewardConst
{
	public const int days = 7;

	public static readonly int[] types = new int[days] { 6, 1, 5, 3, 7, 3, 4 };

	public static readonly string[] titles = new string[days]
	{
		I18N.text(1186),
		I18N.text(1187),
		I18N.text(1188),
		I18N.text(1189),
		I18N.text(1190),
		I18N.text(1191),
		I18N.text(1192)
	};

	public static readonly int[] rewardNum = new int[days] { 1, 18, 1, 30, 10, 60, 10 };
}
