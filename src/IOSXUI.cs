using UnityEngine;

public class IOSXUI : MonoBehaviour
{
    private bool Is_iphoneX;
    // Start is called before the first frame update
    void Start()
    {
#if UNITY_IPHONE
        var generation = UnityEngine.iOS.Device.generation;

        if((int)generation >= 83)
        {
            Debug.Log("isthisisthisisthis true");
        }
        else
        {
            Debug.Log("isthisisthisisthis false");
        }
#endif
        
    }

    public void UIDown()
    {
        transform.position = transform.position + new Vector3(0, -70, 0);
    }

    
}
