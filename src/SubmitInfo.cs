/*
 * On Start, fills the nickname input with the saved name converted by Unicode2Chinese.
 */
using UnityEngine;

public class SubmitInfo : MonoBehaviour
{
	public UIInput nickName;

	void Start()
	{
		nickName.value = EncapsulateUser.Unicode2Chinese(PlayerPrefs.GetString("name"));
	}
}
