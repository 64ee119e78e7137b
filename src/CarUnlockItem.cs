/*
 * Holds a fixed table of car unlock rules as embedded JSON and turns it into a static
 * CarUnlockItem array on demand. LoadJson must run before any lookup, because lookups otherwise
 * find nothing. GetCarUnlockItem maps an id to its entry through the linear search in
 * GetCarUnlockItemIndex. Each entry pairs an id with an unlock type, a condition value, a display
 * text, a sort position and a gold value.
 */
using System;
using UnityEngine;

[Serializable]
public class CarUnlockItem
{
	/// <summary>
	/// A bare JSON array with one object per car. In this table, ids run from 1 to 23 in order.
	/// Rows with unlocktype 1 hold a coin price in condition that matches their statement; for
	/// example, id 4 costs 5000.
	/// </summary>
	private static string jsonContent = "[{\"id\":1,\"unlocktype\":0,\"condition\":null,\"statement\":\"\",\"sort\":1,\"gold\":0},{\"id\":2,\"unlocktype\":3,\"condition\":null,\"statement\":\"Watch a Video to Unlock\",\"sort\":5,\"gold\":0},{\"id\":3,\"unlocktype\":2,\"condition\":14,\"statement\":\"Reach Ranking Gold 2 to Unlock\",\"sort\":8,\"gold\":0},{\"id\":4,\"unlocktype\":1,\"condition\":5000,\"statement\":\"5000 Coins to Unlock\",\"sort\":12,\"gold\":0},{\"id\":5,\"unlocktype\":1,\"condition\":1000,\"statement\":\"1000 Coins to Unlock\",\"sort\":6,\"gold\":0},{\"id\":6,\"unlocktype\":3,\"condition\":null,\"statement\":\"Watch a Video to Unlock\",\"sort\":9,\"gold\":0},{\"id\":7,\"unlocktype\":3,\"condition\":null,\"statement\":\"Watch a Video to Unlock\",\"sort\":11,\"gold\":0},{\"id\":8,\"unlocktype\":1,\"condition\":2000,\"statement\":\"2000 Coins to Unlock\",\"sort\":10,\"gold\":0},{\"id\":9,\"unlocktype\":2,\"condition\":6,\"statement\":\"Reach Ranking Silver 5 to Unlock\",\"sort\":7,\"gold\":0},{\"id\":10,\"unlocktype\":2,\"condition\":10,\"statement\":\"Reach Ranking Silver 1 to Unlock\",\"sort\":13,\"gold\":0},{\"id\":11,\"unlocktype\":0,\"condition\":null,\"statement\":\"\",\"sort\":2,\"gold\":0},{\"id\":12,\"unlocktype\":0,\"condition\":null,\"statement\":\"\",\"sort\":3,\"gold\":0},{\"id\":13,\"unlocktype\":0,\"condition\":null,\"statement\":\"\",\"sort\":4,\"gold\":0},{\"id\":14,\"unlocktype\":1,\"condition\":12000,\"statement\":\"12000 Coins to Unlock\",\"sort\":15,\"gold\":1},{\"id\":15,\"unlocktype\":1,\"condition\":25000,\"statement\":\"25000 Coins to Unlock\",\"sort\":18,\"gold\":1},{\"id\":16,\"unlocktype\":1,\"condition\":17500,\"statement\":\"17500 Coins to Unlock\",\"sort\":16,\"gold\":1},{\"id\":17,\"unlocktype\":2,\"condition\":35,\"statement\":\"Reach Ranking Challenger 1 to Unlock\",\"sort\":23,\"gold\":1},{\"id\":18,\"unlocktype\":1,\"condition\":45000,\"statement\":\"45000 Coins to Unlock\",\"sort\":21,\"gold\":1},{\"id\":19,\"unlocktype\":3,\"condition\":null,\"statement\":\"Watch a Video to Unlock\",\"sort\":19,\"gold\":1},{\"id\":20,\"unlocktype\":2,\"condition\":20,\"statement\":\"Reach Ranking Platinum 1 to Unlock\",\"sort\":17,\"gold\":1},{\"id\":21,\"unlocktype\":1,\"condition\":10000,\"statement\":\"10000 Coins to Unlock\",\"sort\":14,\"gold\":1},{\"id\":22,\"unlocktype\":2,\"condition\":30,\"statement\":\"Reach Ranking Master 1 to Unlock\",\"sort\":22,\"gold\":1},{\"id\":23,\"unlocktype\":2,\"condition\":25,\"statement\":\"Reach Ranking Diamond 1 to Unlock\",\"sort\":20,\"gold\":1}]";

	/// <summary>
	/// Null until LoadJson runs, and the lookups treat null as a table with no entries.
	/// </summary>
	public static CarUnlockItem[] items = null;

	[SerializeField]
	public int id;

	[SerializeField]
	public int unlocktype;

	[SerializeField]
	public int condition;

	[SerializeField]
	public string statement;

	[SerializeField]
	public int sort;

	[SerializeField]
	public int gold;

	public static void LoadJson()
	{
		// Loads only once, so later calls keep the existing array.
		if (items != null)
		{
			return;
		}
		// JsonUtility cannot read a top-level array, so the text is wrapped as {"Items":[...]} to
		// match Wrapper<T>.
		items = FromJson<CarUnlockItem>("{\"Items\":" + jsonContent + "}");
	}

	/// <summary>
	/// The JSON passed in must already be an object with an Items array field, or the result has no
	/// items.
	/// </summary>
	public static T[] FromJson<T>(string json)
	{
		return JsonUtility.FromJson<Wrapper<T>>(json).Items;
	}

	public static CarUnlockItem GetCarUnlockItem(int id)
	{
		// int.MaxValue is the not-found marker from GetCarUnlockItemIndex, so an unknown id or an
		// unloaded table yields null.
		int carUnlockItemIndex = GetCarUnlockItemIndex(id);
		if (carUnlockItemIndex == int.MaxValue)
		{
			return null;
		}
		return items[carUnlockItemIndex];
	}

	public static int GetCarUnlockItemIndex(int id)
	{
		if (items == null)
		{
			return int.MaxValue;
		}
		// Returns the first match. For example, id 9 is the ninth entry, which gives index 8.
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i].id == id)
			{
				return i;
			}
		}
		return int.MaxValue;
	}

	/// <summary>
	/// Exists only to give JsonUtility an object whose Items field receives the array.
	/// </summary>
	[Serializable]
	private class Wrapper<T>
	{
		public T[] Items;
	}
}
