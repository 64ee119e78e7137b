using System;
using UnityEngine;

public class TimeTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        DateTime dateTime = TimeUtil.GetCurrentMonday();
        Debug.LogError("monday:" + dateTime.ToString());

        // Keeping only the date and appending a fixed time gives the start of Monday. The Sunday
        // line below uses the last second of that day.
        string mondayStr = dateTime.ToString("yyy-MM-dd") + " 00:00:00";
        Debug.LogError("mondayStr:" + mondayStr);
        DateTime mondayStart = Convert.ToDateTime(mondayStr);

        Debug.LogError("dt:" + TimeUtil.DateTime2Unix(mondayStart));
        
        Debug.LogError("dt2:" + TimeUtil.DateTime2Unix(Convert.ToDateTime(TimeUtil.GetCurrentSunday().ToString("yyy-MM-dd") + " 23:59:59")));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
