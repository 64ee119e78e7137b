/*
 * Moves this item group down while the game is started and unpaused, sends one stage-change notice
 * once it passes a screen height, and destroys it when it is well below the screen.
 */
using UnityEngine;

public class GroupMoves : MonoBehaviour
{
    public float levelLength;
    public bool hasReward;
    public int groupNumber;
    public int itemCount;
    Transform tran;

    [HideInInspector]
    public bool nextGroup = false;

    void Start()
    {
        tran = transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameMain.isPause && GameMain.isStart)
        {
            tran.Translate(new Vector3(0, -CameraData._targetCameraSpeed * Time.deltaTime, 0));
        }

        float screenY = GameMain.currentCamera.WorldToScreenPoint(transform.position).y;
        // With levelLength 300 and yPercent 1, the notice fires below screen y 400 and the group
        // is destroyed below -800; nextGroup keeps the notice to one send.
        if (!nextGroup && screenY < (700f * FitScreen.yPercent - levelLength))
        {
            nextGroup = true;
            MainFacade.instance.SendNotification("item_stage_change", !GameData.isNewPlayer);
        }
        if (screenY < -levelLength - 500f * FitScreen.yPercent)
        {
            Destroy(gameObject);
        }
    }
}
