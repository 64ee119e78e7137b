/*
 * Scrolls this piece down at CameraData.depth4Speed while the game is unpaused, and destroys it
 * when its screen y is under -sizeY minus ViewConstants.SCREEN_SIZE_200.
 */
using UnityEngine;

public class SingleDepth4Bg : MonoBehaviour
{
    public float sizeY;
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
            tran.Translate(new Vector3(0, -CameraData.depth4Speed * Time.deltaTime, 0));
        }

        if (GameMain.currentCamera.WorldToScreenPoint(transform.position).y < -sizeY - ViewConstants.SCREEN_SIZE_200)
        {
            Destroy(gameObject);
        }
	}
}
