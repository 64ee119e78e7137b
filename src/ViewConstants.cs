/*
 * Holds shared layout and gameplay constants; ItemNear places the bubble with CHENNEL and
 * BUBBLE_Y, and LineMove and StraightMove scale pixels with PIXEL_TO_METER.
 */
using UnityEngine;

public class ViewConstants
{
    /// <summary>
    /// Five lane x positions 145 apart and centred on 0, indexed by BubbleView.currentChannel.
    /// </summary>
    public readonly static float[] CHENNEL = { -290f, -145f, 0, 145f, 290f };
    public const float BUBBLE_DIAMETOR = 160;
    public const float LEVEL_WHEN_GAME_OVER = 1255;
    public const float WAVE_RADIO = 71.5f;
    public const float WIND_HEIGHT = 220;
    public readonly static float[] TEST_LENGTH = { 1000, 1000, 1000, 1000, 1000, 100 };
    /// <summary>
    /// One world unit spans 640 pixels, so a speedInPixel of 320 moves 0.5 units per second.
    /// </summary>
    public const float PIXEL_TO_METER = 1 / 640f;
    public const float METER_TO_PIXEL = 64 * 9f;
    public const float BUBBLE_Y = 0;
    public readonly static int[] COMBO_LEVEL = { 3, 10, 20, 30 };
    public readonly static float[] ITEM_STAGE = { 200, 500 };
    public static readonly int[] BIG_FISH_APPEAR = new int[] { 70, 30 };
    public const float DISTANCE_FOR_MIXED = 400;
    public const int CHANGE_BG_LENGTH = 100;
    public const float REFRESH_LENGTH = 700;
    public const int PLAY_BUTTON_SOUND = 20;
    public const float FISHS_PARTICLE_APPEAR = -1f;
    /// <summary>
    /// An instance field rather than static, so reading it needs a ViewConstants object.
    /// </summary>
    public readonly Vector3 COOR_ZERO = new Vector3(-0.6163177f, -1.034819f, 0.0f);
    public const int BOSS_COMING_LENGTH = 50;
    public const float SCREEN_SIZE_200 = 200;
    public const float SCREEN_POSITION_200 = 200;

    /// <summary>
    /// Both label arrays hold eight ids each.
    /// </summary>
    public static readonly int[] bubbleNameLabels = { 1044, 1122, 1088, 1043, 1121, 1062, 1113, 1032 };
    public static readonly int[] bubbleInfoLabels = { 1106, 1048, 1004, 1041, 1011, 1100, 1110, 1056 };

    /// <summary>
    /// Forty-four consecutive ids, 2001 through 2044.
    /// </summary>
    public static readonly int[] rubbishLabels = { 2001, 2002, 2003, 2004, 2005, 2006, 2007, 2008, 2009, 2010, 2011, 2012, 2013, 2014, 2015, 2016, 2017, 2018, 2019, 2020, 2021, 2022, 2023, 2024, 2025, 2026, 2027, 2028, 2029, 2030, 2031, 2032, 2033, 2034, 2035, 2036, 2037, 2038, 2039, 2040, 2041, 2042, 2043, 2044 };
}
