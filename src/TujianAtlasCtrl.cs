/*
 * On Start, checks whether the UISprite is valid in its current atlas. If it is not, atlases are
 * loaded from the Resources path Project/bin/fish and assigned in turn until the sprite becomes
 * valid.
 */
using UnityEngine;

public class TujianAtlasCtrl : MonoBehaviour 
{
    private int indexLength = 2;
    private string atlasName = "TujianFish";

    private UISprite _sprite;

	// Use this for initialization
	void Start () 
    {
        _sprite = GetComponent<UISprite>();

        //判断 sprite 是否初始化成功
        if (_sprite.isValid == false)
        {
            for (int i = 1; i <= indexLength; i++)
            {
                string suffix = "";

                // i = 1 gives TujianFish and i = 2 gives TujianFish2. If neither works, the sprite
                // keeps the last atlas tried.
                if (i != 1)
                {
                    suffix = i.ToString();
                }

                UIAtlas uiAtlas = Resources.Load("Project/bin/fish/" + atlasName + suffix, typeof (UIAtlas)) as UIAtlas;

                _sprite.atlas = uiAtlas;

                if (_sprite.isValid == true)
                {
                    break;
                }
            }
        }

	}
}
