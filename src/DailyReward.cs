/*
 * Unity component that only stores an id and four reward strings.
 */
using UnityEngine;

public class DailyReward : MonoBehaviour{

    public int id;
    public string rewardStyle;
    public string rewardNum;
    public string typeId;
    public string reward_date;
}
