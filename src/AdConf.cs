/*
 * Holds a serializable set of named settings, each stored as a string; most names match numeric
 * fields in GameConfig, so a value must be parsed before it can be used as one of those numbers.
 */
using System;

[Serializable]
public class AdConf
{
    public string bannerAd { get; set; }
    public string screenAd { get; set; }
    public string arenaActiveLevel { get; set; }
    public string arenaTime { get; set; }
    public string aiRevive { get; set; }
    public string seasonSwitch { get; set; }
    public string seasonTime { get; set; }
    public string seasonScaleSize { get; set; }
    public string seasonDayGames { get; set; }
    public string seasonWinScore { get; set; }
    public string seasonWinMoney { get; set; }
    public string seasonLostScore { get; set; }
    public string seasonLostMoney { get; set; }
    public string seasonUnlockLevel { get; set; }
    public string normalWinMoney { get; set; }
}
