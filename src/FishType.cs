/*
 * Constant codes for fish kinds: one-letter codes r, k, i, f, h and b, plus longer names. HEAD is
 * "h" while HEAD_FISH is "head", so the two never compare equal.
 */
using UnityEngine;

public class FishType {


	public const string STARFISH = "r";
	public const string BLOCK = "k";
	public const string ITEM = "i";
	public const string COLLECTION = "f";
	public const string HEAD = "h";
	public const string REWARDBOX = "b";
	public const string LEVEL_FISH = "level";
	public const string BOSS_FISH = "boss";
	public const string RAINBOW_FISH = "rainbow";
    public const string RUSH_FISH = "rush_fish";
    public const string HEAD_FISH = "head";

}
