/*
 * Plays a sign-in effect. Awake hooks ScaleCtrl's callbacks, and showEffect starts the scale. At
 * the start, the alpha effect and round appear; at the end, the state sprite turns green, a
 * message shows and round is destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class SignItem : MonoBehaviour {

    public UISprite state;
    public GameObject fill;
    public UILabel title;
    public GameObject round; 

    public AlphaCtrl ac;
    public ScaleCtrl sc;

    void Awake()
    {
        sc.startReverse = new ScaleCtrl.ScaleDele(scaleStart);
        sc.endReverse = new ScaleCtrl.ScaleDele(scaleEnd);
    }

    void scaleEnd()
    {
        state.spriteName = "u_btnGreen_default";
        MainFacade.instance.SendNotification("out_panel", I18N.text(1161));
        Destroy(round);
    }

    void scaleStart()
    {
        ac.enabled = true;
        round.SetActive(true);
    }
    
    public void showEffect()
    {
        sc.enabled = true;
    }
}
