using UnityEngine;

/// <summary>
/// The start background of a round. It only holds the backdrops that GamePlayScript turns on for
/// the level's stage: the sea, the sky with its boundary, and the star sky (a sprite, so its alpha
/// can be set or faded in).
/// </summary>
public class CatPump : MonoBehaviour
{
    public GameObject seaBg;
    public GameObject skyBg;
    public GameObject boundary;
    public UISprite starBg;
}
