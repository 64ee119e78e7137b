/*
 * Shows a reward in a bubble. run, show and reset switch which face object is visible. show also
 * spawns a copy of an effect and reveals the reward object chosen by item type, while reset hides
 * every reward and destroys that copy. For diamonds (4) and tickets (14), show adds the amount to
 * the user's balance and sends "consume".
 */
using System;
using UnityEngine;

public class BubbleReward : MonoBehaviour
{
    public GameObject[] rewards;

    public GameObject[] faces;

    public GameObject effect;

    private GameObject currentEffect;

    public void run()
    {
        this.faces[0].SetActive(false);
        this.faces[1].SetActive(true);
    }

    public void reset()
    {
        for (int i = 0; i < this.rewards.Length; i++)
        {
            this.rewards[i].SetActive(false);
        }
        UnityEngine.Object.Destroy(this.currentEffect);
        // show adds this component to rewards[0] for type 1, so removing it here keeps repeated
        // shows from stacking copies.
        UnityEngine.Object.Destroy(this.rewards[0].GetComponent<TujianAtlasCtrl>());
        this.faces[1].SetActive(true);
        this.faces[2].SetActive(false);
    }

    public void show(UserItems userItem, TurnTableScript tts)
    {
        // The effect is cloned under the template's parent at the template's position, leaving the
        // template untouched; reset destroys only the clone.
        this.currentEffect = NGUITools.AddChild(this.effect.transform.parent.gameObject, this.effect);
        this.currentEffect.transform.localPosition = this.effect.transform.localPosition;
        this.currentEffect.SetActive(true);
        this.faces[1].SetActive(false);
        this.faces[2].SetActive(true);
        // Types 1, 2 and 100 set the sprite from item_style; any other type changes only the faces
        // and the effect.
        if (userItem.item_type == 1)
        {
            this.rewards[0].GetComponent<UISprite>().spriteName = userItem.item_style;
            this.rewards[0].AddComponent<TujianAtlasCtrl>();
            this.rewards[0].SetActive(true);
            return;
        }
        if (userItem.item_type == 2)
        {
            this.rewards[1].GetComponent<UISprite>().spriteName = userItem.item_style;
            this.rewards[1].SetActive(true);
            return;
        }
        if (userItem.item_type == 4)
        {
            User user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;
            user.diamonds += userItem.num;
            MainFacade.instance.SendNotification("consume");
            this.rewards[2].SetActive(true);
            // The label is updated only when the turntable uses this currency: priceType 4 with a
            // diamond reward updates it, and priceType 14 leaves it unchanged.
            if (tts.priceType == userItem.item_type)
            {
                tts.myCurrency.text = user.diamonds.ToString();
                return;
            }
        }
        else
        {
            if (userItem.item_type == 14)
            {
                User user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;
                user.tickets += userItem.num;
                MainFacade.instance.SendNotification("consume");
                this.rewards[3].SetActive(true);
                if (tts.priceType == userItem.item_type)
                {
                    tts.myCurrency.text = user.tickets.ToString();
                    return;
                }
            }
            else if (userItem.item_type == 100)
            {
                this.rewards[4].GetComponent<UISprite>().spriteName = userItem.item_style;
                this.rewards[4].SetActive(true);
                return;
            }
        }
    }
}
