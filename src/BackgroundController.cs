/*
 * Picks a random background sprite when the scene starts. If a bubble template is assigned, it
 * then spawns a bubble every 3 seconds at a random spot on the background. Each bubble is handed
 * to BgBubbleTweenScale, which animates it and destroys it.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour {
    public UISprite bg;
    public GameObject bgBubble;
    private int bgCount;
    public int[] bgs;
    public int[] bgBubbles;
    private Camera camera;
    private string bgStyle = "g_c";
    private float bgBubbleMin = 0.5f;
    private float bgBubbleMax = 2;

    void Start () {
        // 设置背景色
        bgCount = bgs.Length;
        camera = Camera.main;
        if (bgCount > 0) {
            // The sprite name joins the prefix with a random entry, and the int overload of
            // Random.Range excludes its upper bound. For example, bgs {3,7} yields "g_c3" or
            // "g_c7".
            bg.spriteName = bgStyle + bgs[Random.Range(0, bgCount)];
        } else {
            bg.enabled = false;
        }

        if (bgBubble!=null) {
            // Background 7 lowers the template's alpha; clones made afterwards copy the template's
            // state.
            if (bg.spriteName.Equals(bgStyle+7)) {
                bgBubble.GetComponent<UISprite>().alpha=0.1f;
            }
            // The first call runs at once (delay 0) and then every 3 seconds. The string must
            // match the method name exactly.
            InvokeRepeating("createBgBubbles", 0, 3);
        }
    }

    void createBgBubbles() {
        GameObject sprite = NGUITools.AddChild(bg.gameObject, bgBubble);
        // Starts at zero scale so the tween can grow it.
        sprite.transform.localScale = Vector3.zero;

        BgBubbleTweenScale script = sprite.AddComponent<BgBubbleTweenScale>();
        script.time = 10;

        var bgBubbleScale = Random.Range (bgBubbleMin, bgBubbleMax);
        script.targetScale = bgBubbleScale;

        // With bubble sprite numbers, the bubble uses fade mode. It starts transparent and holds
        // for a whole 6 to 14 seconds, because the int Range excludes 15.
        if (bgBubbles.Length > 0) {
            var uiSprite = sprite.GetComponent<UISprite>();
            uiSprite.alpha=0;
            uiSprite.spriteName="g_yuan_"+bgBubbles[Random.Range(0, bgBubbles.Length)];
            script.isUI=true;
            script.stayTime=Random.Range(6, 15);
        } else {
            sprite.GetComponent<UISprite>().alpha=0.1f;
        }

        var x = Random.Range(0, StageConstant.STANDARD_WIDTH);
        var y = Random.Range(0, StageConstant.STANDARD_HEIGHT);
        // Subtracting half the stage size centres the range on the parent's origin. For a width of
        // 640, x=0 maps to -320.
        Vector3 p = new Vector3(x - (StageConstant.STANDARD_WIDTH / 2), y - (StageConstant.STANDARD_HEIGHT / 2), 0);
        sprite.transform.localPosition=p;
        sprite.SetActive(true);

    }
}
