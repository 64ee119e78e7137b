/*
 * Groups the rank, score, name, crown and line references assigned in the inspector.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour {
    public GameObject rank;
    public UILabel scores;
    public UILabel playerName;
    public UISprite crown;
    public GameObject line;
}
