/*
 * Trigger on the selection wheel. Outside loading, an entering collider becomes
 * bubble.currentBubble by its index in bubbles (-1 if absent) and choose is called. During
 * GamePlay, colliders other than Skill and BotColiider get an AddScaleTo target of targetScale.
 */
using UnityEngine;

public class RoundCtrl : MonoBehaviour
{
	public ChooseBubble bubble;
	public float targetScale;
	int playSoundListen =0;

	void OnTriggerEnter(Collider collider){
		
		if(bubble!=null && !UILayer.dicPanels.ContainsKey("LoadingPanel"))
		{
			bubble.currentBubble = System.Array.IndexOf<GameObject>(bubble.bubbles,collider.gameObject);
			// The click sound is skipped on the first entry, and plays on every entry after it.
			if(playSoundListen==1){
				NGUITools.PlaySound( Resources.Load("sounds/button", typeof(AudioClip)) as AudioClip).volume = GameMain.soundVol;	
			}
			playSoundListen =1;
			bubble.choose();
		}
		if(!collider.name.Equals("Skill")&&!collider.name.Equals("BotColiider")&&UILayer.dicPanels.ContainsKey("GamePlay")){
			if(collider.GetComponent<AddScaleTo>()!=null){
				collider.GetComponent<AddScaleTo>().target = new Vector3(targetScale,targetScale,targetScale);
			}else{
				collider.gameObject.AddComponent<AddScaleTo>().target = new Vector3(targetScale,targetScale,targetScale);
			}
		}
	}


}
