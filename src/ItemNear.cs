/*
 * Reacts when an ItemView enters or stays in this trigger, which sits two levels under the bubble.
 * For fish type k_k2 a near head-on hit drops the bubble and slows the camera, while an off-centre
 * hit springs the bubble back to its last channel. Most items also get their face swapped to a hit
 * sprite. After a slowdown, regainState runs 0.2 s later, springs the bubble to its channel and
 * raises speedUp, which Update uses to ramp the camera speeds back up. Camera speeds, the channel
 * and the finger flag are shared statics on CameraData, BubbleView and GameMain.
 */
using UnityEngine;

public class ItemNear : MonoBehaviour
{
    bool speedUp = false;
    Transform bubbleView;

    float offsetX;
    float delta;

    float speedDownVal = -0.4f;

    void Awake()
    {
        // The grandparent is cached as the bubble, so this object must sit exactly two levels
        // below it.
        bubbleView = transform.parent.parent;
    }

    void OnTriggerEnter(Collider collider)
    {
        ItemView itemView = collider.gameObject.GetComponent<ItemView>();
        if (itemView != null)
        {
            string itemType = itemView.itemType;
            string fishType = itemView.fishType;
            UISprite itemFace = itemView.face;
            if (fishType.Equals("k_k2"))
            {
                Vector3 pointInScreen = GameMain.currentCamera.WorldToScreenPoint(bubbleView.position);
                offsetX = pointInScreen.x - GameMain.currentCamera.WorldToScreenPoint(collider.transform.position).x;
                // A gap under 10 screen pixels counts as head-on; e.g. bubble at x 400 and item at
                // 395 gives offsetX 5.
                if (offsetX < 10 && offsetX > -10)
                {
                    CameraData._targetCameraSpeed = speedDownVal;
                    CameraData.speed = -0.2f;
                    bubbleView.localPosition = new Vector3(bubbleView.localPosition.x, bubbleView.localPosition.y - 45, bubbleView.localPosition.z);
                    // Cancelling first keeps a single pending regainState, so repeated hits push
                    // the restore to 0.2 s after the latest one.
                    CancelInvoke("regainState");
                    Invoke("regainState", 0.2f);
                }
                else
                {
                    // Finger input is turned off and the channel reverts while the bubble springs
                    // back at strength 100; restoreFg turns input back on 0.2 s later.
                    GameMain.isFinger = false;
                    BubbleView.currentChannel = BubbleView.lastChennel;
                    SpringPosition.Begin(bubbleView.gameObject, new Vector3(bubbleView.localPosition.x, bubbleView.localPosition.y, 0f), 100f);

                    Invoke("restoreFg", 0.2f);
                    bubbleView.localPosition = new Vector3(bubbleView.localPosition.x, bubbleView.localPosition.y, 0f);
                }
            }
            // Items of type r, and items already showing their trapped sprite, keep their current
            // face.
            if (!itemType.Equals("r") && !itemFace.spriteName.Equals(itemView.fishType + "_trapped"))
            {
                if (itemView.fishType.Equals("k_k2"))
                    itemFace.spriteName = itemView.style.spriteName + "_hit";
                else
                    itemFace.spriteName = itemView.fishType + "_hit";
                itemFace.MakePixelPerfect();
            }
        }
    }

    void OnTriggerStay(Collider collider)
    {
        ItemView itemView = collider.gameObject.GetComponent<ItemView>();
        if (itemView != null)
        {
            string fishType = itemView.fishType;
            if (fishType.Equals("k_k2"))
            {
                // While a k_k2 item stays in contact, the bubble drops another 130 units every
                // physics step.
                bubbleView.localPosition = new Vector3(bubbleView.localPosition.x, bubbleView.localPosition.y - 130, bubbleView.localPosition.z);
            }
        }
    }


    void restoreFg()
    {
        GameMain.isFinger = true;
    }

    void Update()
    {
        if (speedUp)
        {
            CameraData._targetCameraSpeed += Time.deltaTime * 0.4f;
            CameraData.speed += Time.deltaTime * 0.2f;
            // Both speeds climb each frame until speed reaches 0.1, then are pinned to 0.1 and 0.6
            // and the ramp stops; starting from -0.2 this takes about 1.5 s.
            if (CameraData.speed >= 0.1f)
            {
                CameraData.speed = 0.1f;
                CameraData._targetCameraSpeed = 0.6f;
                speedUp = false;
            }
        }
    }

    void regainState()
    {
        // The target is the current channel's x from CHENNEL and BUBBLE_Y minus 320, keeping the
        // current z.
        SpringPosition.Begin(bubbleView.gameObject, new Vector3(ViewConstants.CHENNEL[BubbleView.currentChannel], ViewConstants.BUBBLE_Y - 320, bubbleView.localPosition.z), 5f);
        speedUp = true;
    }

}
