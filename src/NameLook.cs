using UnityEngine;

public class NameLook : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Camera.main must exist every frame, or this throws; turns the label to face the camera.
        transform.LookAt(Camera.main.transform);
    }
}
