/*
 * Sets Unity's target frame rate to 60 once, when the component awakes.
 */
using UnityEngine;

public class FrameController : MonoBehaviour
{
    private float m_LastUpdateShowTime = 0f;
    private float m_UpdateShowDeltaTime = 0.01f;
    private int m_FrameUpdate = 0;
    private float m_FPS = 0;
    
    private void Awake()
    {
        Application.targetFrameRate = 60;
    }
   

}
