/*
 * Effect object: crownDownEnd shows it, adds a ShakeCamera to the current camera and plays the
 * boom sound; effectEnd destroys it.
 */
using UnityEngine;

public class HighDistanceLight : MonoBehaviour {

	private void effectEnd()
	{
		Destroy (this.gameObject);
	}

	public void crownDownEnd()
	{
		this.gameObject.SetActive(true);

		GameMain.currentCamera.gameObject.AddComponent<ShakeCamera>();
		AudioClip audioClip = (Resources.Load ("sounds/boom",typeof(AudioClip))) as AudioClip;
		NGUITools.PlaySound (audioClip, GameMain.soundVol);
	}
}
