/*
 * Runs a two-phase animation each frame and destroys its object when the second phase ends. In UI
 * mode, the scale jumps to targetScale while alpha fades in, holds for stayTime seconds, then
 * fades out. Otherwise, the scale grows to targetScale and shrinks back to zero. backZero marks
 * the switch between the phases.
 */
using UnityEngine;

public class BgBubbleTweenScale : MonoBehaviour {
    private bool backZero;
    public float time = 5;
    public float targetScale;
    public bool isUI;
    private UISprite uiSpriteCircle;
    public float stayTime;
    private float startStyleTime;
	void Start () {
        uiSpriteCircle = this.GetComponent<UISprite>();
    }
	
	void Update () {
        // This step grows the scale by targetScale/time per second. For example, targetScale 2
        // over time 10 gives 0.2 per second.
        var level = (Time.deltaTime * targetScale) / time;
        var addLevel = new Vector3(level, level, level);
        if (!backZero) {
            if (isUI) {
                if(uiSpriteCircle != null){
                    // With the same numbers, alpha rises 10 per second, so it reaches 1 in about
                    // 0.1 s. Fade-out at 10x takes about 0.5 s.
                    uiSpriteCircle.alpha+=(level * 50);
                }
                if (uiSpriteCircle.alpha >= 1) {
                    backZero = true;
                }
                this.transform.localScale = new Vector3(targetScale, targetScale, targetScale);
            }else{
                this.transform.localScale += addLevel;
                if (this.transform.localScale.x >= targetScale) {
                    backZero = true;
                }
            }  
        }else{
            if (isUI) {
                // The hold timer only starts counting after the fade-in completes.
                if (startStyleTime >= stayTime) {
                    if(uiSpriteCircle != null){
                        uiSpriteCircle.alpha-=(level * 10);
                    }
                    if(uiSpriteCircle.alpha <= 0){
                        Destroy(this.gameObject);
                        return;
                    }
                } else {
                    startStyleTime += Time.deltaTime;
                }
                
            }else{
                this.transform.localScale -= addLevel;
                // All three axes change equally, so checking x alone is enough.
                if (this.transform.localScale.x <= 0) {
                    Destroy(this.gameObject);
                }
            }
        }      
	}
}
