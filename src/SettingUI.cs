/*
 * Settings popup: a pointer press on its own object destroys it, and the shake toggle flips
 * SaveManager's disabled flag and redraws the sprite. Enabling the popup syncs that sprite and
 * hides the leaderboard entry.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SettingUI : MonoBehaviour, IPointerDownHandler {

	[Header("震动开关")]
	public GameObject shakeGameObject;
	[Header("开关图片")]
	public Sprite[] shakeImages;

	[Header("排行榜")]
	public GameObject leaderboardGameObject;

	void Start () {
		
	}
	
	void Update () {
		
	}

	public void OnPointerDown (PointerEventData eventData) {
		Destroy(this.gameObject);
	}

	public void ChangeShakeAction()
	{
		bool disableShake = !SaveManager.Instance.disableShake;
		SaveManager.Instance.SaveShake(disableShake);
		UpdateShakeImage();
	}

	public void RestoreAction()
	{
		GameManager.Instance.IAPRestore();
	}

	public void LeaderboardAction()
	{
		GameCenterManager.OpenLeaderboard();

	}

	void OnEnable()
	{
		UpdateShakeImage();
		leaderboardGameObject.SetActive(false);
	}

	void UpdateShakeImage()
	{
		// Sprite 0 marks shake as disabled and sprite 1 as enabled.
		shakeGameObject.GetComponent<Image>().sprite = shakeImages[SaveManager.Instance.disableShake ? 0 : 1];

	}
}
