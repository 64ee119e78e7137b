/*
 * Fills the level start view and shows the through-mode strength cost. Quick play and the badge
 * are enabled only when the level's saved evaluation is 3 or more; otherwise the sweep condition
 * is shown. The buttons appear 0.5 s later.
 */
using UnityEngine;

public class StartGameInfo : MonoBehaviour
{
    public UISprite tujian;
    public UILabel levelNum;
    public GameObject btnTween;
    public UISprite sex;
    public UILabel name;
    public UILabel desc;
    public UISprite col;
    public GameObject questionMark;
    public RareStar rareStar;
    public UILabel strengthPoint;
    public GameObject badge;
    public UIButton quicklyGameBtn;
    public GameObject sweepCondtion;
    void Start()
    {
        Invoke("Appear", 0.5f);
        strengthPoint.text = GameData.through_str.ToString();
        GameLevels gameLevels = EncapsulateGameLevels.getValue(GameData.currentGameLevel);
        // A level with no saved result is treated the same as an evaluation below 3.
        if (gameLevels != null && gameLevels.level_evaluation >= 3)
        {
            quicklyGameBtn.isEnabled = true;
            badge.SetActive(true);
            sweepCondtion.SetActive(false);
        }
        else
        {
            quicklyGameBtn.isEnabled = false;
            sweepCondtion.SetActive(true);
        }
    }

    void Appear()
    {
        btnTween.SetActive(true);
    }
}
