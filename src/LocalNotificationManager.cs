/*
 * Schedules the daily reminder through TestAndroidBridge: SetNotificationMessage turns hour,
 * minute and second into a seconds count and passes it with a fixed title and repeat flag, and
 * Awake publishes the instance as _inst.
 */
using UnityEngine;
using System;
public class LocalNotificationManager : MonoBehaviour {
	public static LocalNotificationManager _inst;

	public void SetNotificationMessage(string message, int hour, int minute, int second, bool isRepeatDay )
	{
        
        TestAndroidBridge.callAndroid();
        Debug.Log("sfdfefe:::::" + TestAndroidBridge.AndroidData());
        TestAndroidBridge.androidNotification(hour * 60 *60 + minute * 60 + second, "Car Bumper.io", message, isRepeatDay);
    }
	
	public void NotificationMessage( string message , System.DateTime newDate , bool isRepeatDay)
	{
	}

	void Awake(){
		_inst = this;
		CleanNotification ();
	}

	private void CleanNotification()
	{
        Debug.Log("clear notification");
    }
}
