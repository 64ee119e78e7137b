/*
 * Only holds a gift bag entry's id and its labels, sprites, discount and check objects, with no
 * methods of its own.
 */
using UnityEngine;
using DG.Tweening;

public class GiftBagObj : MonoBehaviour
{
    public int giftId;
    public UILabel price;
    public UISprite giftBagSprite;
    public UILabel title;
    public UILabel giftInfo;
    public GameObject discountObj;
    public UILabel discount;
    public UISprite currencySprite;
    public GameObject check;


}
