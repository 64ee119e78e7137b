using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The revive countdown shown while the player's car waits to come back. UIManager does not keep
/// the page, so it removes itself when the car revives, GameConfig.revivingTime - 1 seconds after
/// it opens (the delay Car.DelayRevive gives Revive).
/// </summary>
public class ReviveTimeUI : MonoBehaviour
{
    [Header("倒计时文本")]
    public GameObject timeText;

    private float leftTime;

    void Start()
    {
        leftTime = GameConfig.revivingTime - 1;
    }

    void Update()
    {
        leftTime -= Time.deltaTime;
        if (leftTime <= 0)
        {
            Destroy(gameObject);
            return;
        }
        timeText.GetComponent<Text>().text = Mathf.CeilToInt(leftTime).ToString();
    }
}
