/*
 * Holds inspector-set data for one bubble skill: its type, cooldown and duration. The enum numbers
 * the seven types from 0 to 6.
 */
using UnityEngine;

public class BubbleSkills : MonoBehaviour {

    public enum bubbleType {
        normal = 0,
        doubleHealth = 1,
        clear = 2,
        lowSpeed = 3,
        invincible = 4,
        rush = 5,
        doubleScore = 6
    }

    public float skillCD;
    public bubbleType skillType;
    public float skillDuration;
}
