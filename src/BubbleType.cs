/*
 * bubblesType, skillsCD and durations are parallel arrays of seven entries. The same index
 * describes one bubble in all three, so they must change together.
 */
using UnityEngine;

public class BubbleType
{
    public static readonly string[] bubblesType = new string[] { "Bubble1", "Bubble2", "Bubble3", "Bubble4", "Bubble5", "Bubble6", "Bubble7" };
    public static readonly float[] skillsCD = new float[] { 0f, 5, 0f, 100, 100, 100f, 100f };
    public static readonly float[] durations = new float[] { 0f, 0, 0f, 5, 5, 6, 0f };
}
