/*
 * Switches one breeding view between three states: reset and hidden, in progress with the pay
 * button shown, and finished with the collect button shown and the close button hidden.
 */
using pet;
using UnityEngine;

public class Breeding : MonoBehaviour
{
	public UILabel breedingLabel;
	public GameObject payGetBtn;
	public GameObject getBtn;
	public GameObject closeBtnObj;
	public UISprite sun;
	public GameObject light;
	public ParticleSystem effectBoom;
	public GameObject openEffectNormal;
	public UISpriteAnimation colAni;
	public GameObject noProp;
	public UILabel getPrice;

	/// <summary>
	/// Puts every child back to its idle look and re-enables both buttons that the panel script
	/// disables when they are tapped.
	/// </summary>
	public void init ()
	{
		closeBtnObj.SetActive(true);	
		this.gameObject.SetActive(false);
		noProp.SetActive(false);
		colAni.enabled = false;
		light.SetActive(false);
		sun.alpha = 0f;
		colAni.GetComponent<UISprite>().spriteName = "u_fanzhi_daojuball0001";
		payGetBtn.GetComponent<UIButton>().isEnabled = true;
		payGetBtn.SetActive(false);
		getBtn.GetComponent<UIButton>().isEnabled = true;
		getBtn.SetActive(false);

		openEffectNormal.SetActive(false);
	}

	public void breedingShow ()
	{
		closeBtnObj.SetActive(true);	
		this.gameObject.SetActive(true);
		breedingLabel.text = I18N.text(1200);
		payGetBtn.SetActive(true);
		getBtn.SetActive(false);
	}

	public void breedCompShow ()
	{
		closeBtnObj.SetActive(false);	
		this.gameObject.SetActive(true);
		breedingLabel.text = I18N.text(1201);
		getBtn.SetActive(true);
		sun.alpha = 0f;
		effectBoom.Stop();
		light.SetActive(true);
		payGetBtn.SetActive(false);
	}
}
