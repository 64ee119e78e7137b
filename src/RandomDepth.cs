/*
 * At Awake, gives two sprites a random depth from 0 to 149, and sprite2 always gets one more than
 * sprite1, so it draws above it.
 */
using UnityEngine;

public class RandomDepth : MonoBehaviour
{

    public UISprite sprite1;
    public UISprite sprite2;
    void Awake()
    {
        int depth = UnityEngine.Random.Range(0, 150);
        sprite1.depth = depth;
        sprite2.depth = depth + 1;
    }
}
