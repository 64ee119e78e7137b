/*
 * Holds the slots and buttons of the breed picker and resets them to an empty selection.
 */
using UnityEngine;
using pet;

public class ChooseBreed : MonoBehaviour
{
	public UIButton startBreedBtn;
	public UISprite leftFish;
	public UISprite rightFish;
	public UISprite rubbish;
	public UISprite prop;
	public GameObject leftSlider;
	public GameObject rightSlider;
	public GameObject itemsBtn;
	public GameObject leftFishBtn;
	public GameObject rightFishBtn;
	public GameObject rubbishBtn;
	public UILabel guideLabel;
	public UISprite propSprite;

	/// <summary>
	/// Hides every chosen slot and shows the pick buttons; start and rubbish stay disabled until
	/// authStartBreedBtn sees both fish.
	/// </summary>
	public void init ()
	{
		this.gameObject.SetActive(true);
		leftFish.gameObject.SetActive(false);
		rightFish.gameObject.SetActive(false);
		rubbish.gameObject.SetActive(false);
		prop.gameObject.SetActive(false);
		itemsBtn.SetActive(true);
		leftFishBtn.SetActive(true);
		rightFishBtn.SetActive(true);
		rubbishBtn.SetActive(true);
		startBreedBtn.isEnabled = false;
		rubbishBtn.GetComponent<UIButton>().isEnabled = false;
		propSprite.gameObject.SetActive(false);
	}
}
