using UnityEngine;

/// <summary>
/// It moves up at the target camera speed, the opposite direction to the other layers. Nothing here
/// ever destroys it.
/// </summary>
public class SingleFishBg : MonoBehaviour
{
    Transform tran;

	// Use this for initialization
	void Start ()
    {
        tran = transform;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (!GameMain.isPause)
        {
            tran.Translate(new Vector3(0, CameraData._targetCameraSpeed * Time.deltaTime, 0));
        }
    }
}
