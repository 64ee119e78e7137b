/*
 * Holds references to a level label and a RareStar, with no behavior of its own.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Mediator;
using Org.Weldenia.Util;

public class UnGetFishInfo : MonoBehaviour
{
    public UILabel levelNum;
    public RareStar rareStar;
}
