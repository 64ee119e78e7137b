/*
 * Serializable record of an integer act with uid and sync strings.
 */
using System;

[Serializable]
public class GameModel
{
    public int act { get; set; }
    public string uid { get; set; }
    public string sync { get; set; }
}
