/*
 * Log is a static method that takes a message and does nothing with it.
 */
using UnityEngine;

public class EditorDebug : MonoBehaviour 
{
   
	public static void Log(string message)
	{

	}
}
