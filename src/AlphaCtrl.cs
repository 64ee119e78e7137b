/*
 * Fades a UISprite up to full alpha and back down once, at speed alpha units per second, then
 * removes this component.
 */
using UnityEngine;
public class AlphaCtrl : MonoBehaviour
{
    public UISprite sprite;
    public float speed = 5;
    bool reverse = false;
    void Start()
    {
        if (sprite == null)
        {
            sprite = this.GetComponent<UISprite>();
        }
    }


    void Update()
    {
        if (reverse == false)
        {
            sprite.alpha += Time.deltaTime * speed;
            if (sprite.alpha >= 1)
            {
                sprite.alpha = 1;
                reverse = true;
            }
        }
        else {
            sprite.alpha -= Time.deltaTime * speed;
            if (sprite.alpha <= 0)
            {
                // Only this component is destroyed, so the sprite keeps its last faded alpha.
                Destroy(this);
            }
        }             
    }
}
