/*
 * Shows one face object at a time for the bubble. An idle loop plays a random wink face every 2 to
 * 4 seconds. changeFace plays a chosen normal face, after which faceBack restores currentFace and
 * resumes winking. A hit at index 4 with HP at or below 0 locks the face as dying, then faceToBom
 * hides the body and shows the explode face for one second. faceToRush and faceToNormal swap the
 * rush face in and out.
 */
using System;
using UnityEngine;

public class BubbleFace : MonoBehaviour
{
    public GameObject[] winkFaces;
    public GameObject[] normalFaces;
    public GameObject faceBom;
    public GameObject faceRush;
    public GameObject body;
    public GameObject currentFace;
    private GameObject aniObj;
	private bool isTrans = true;
    public bool isStart = false;
    private bool isDie = false;
	private int currenIndex = 0;

    void Awake()
    {
        currentFace = normalFaces[0];
        if (isStart)
        {
            startWink();
        }
    }
    public void startWink()
    {
        isDie = false;
        // The integer Random.Range excludes its max, so the delay is 2, 3 or 4 seconds.
        Invoke("winkFace", UnityEngine.Random.Range(2, 5));
    }
    public void cancelWink()
    {
        CancelInvoke("winkFace");
        CancelInvoke("faceBack");
    }

    public void changeFace(int index)
    {
        if (!isDie)
        {
            // Once dying, later changeFace and faceToNormal calls are ignored.
            if (index == 4 && BuffData.HP <= 0)
            {
                isDie = true;
            }
            cancelWink();
            currenIndex = index;
            playfaceAni(false);
        }
    }

    void winkFace()
    {
        if (winkFaces.Length > 0)
        {
            currenIndex = UnityEngine.Random.Range(0, winkFaces.Length);
            playfaceAni(true);
        }
    }

    void faceBack() {
        aniObj.SetActive(false);
        currentFace.SetActive(true);
        Invoke("winkFace", UnityEngine.Random.Range(2, 5));
    }

    void playfaceAni(bool isWinkAni)
    {        
            currentFace.SetActive(false);
            if (aniObj != null) {
                aniObj.SetActive(false);
            }
            if (isWinkAni)
            {
                aniObj = winkFaces[currenIndex];
                // Wink index 0 plays bubbleRandom1, index 1 plays bubbleRandom2, and so on.
                NGUITools.PlaySound((Resources.Load("sounds/bubbleRandom" + (currenIndex + 1), typeof(AudioClip)) as AudioClip)).volume = GameMain.soundVol;
            }
            else {
                // An index past normalFaces keeps the previous animation object, or falls back to
                // normalFaces 0 if there is none.
                if (currenIndex < normalFaces.Length) {
                    aniObj = normalFaces[currenIndex];
                }
            }
            if(aniObj == null){
                aniObj = normalFaces[0];
            }
            UISpriteAnimation anim = aniObj.GetComponent<UISpriteAnimation>();
            aniObj.SetActive(true);
            anim.ResetToBeginning();
            if (!isDie)
            {
                // The face shows for framesPerSecond / 30 seconds before faceBack, so 15 fps gives
                // 0.5 s.
                Invoke("faceBack", anim.framesPerSecond / 30f);
            }
            else
            {
                Invoke("faceToBom", 1.6f);
            }
    }

	public void faceToBom(){
        body.SetActive(false);
        aniObj.SetActive(false);
		faceBom.SetActive(true);
        Invoke("unActiceBom", 1f);
	}

    private void unActiceBom()
    {
        faceBom.SetActive(false);
    }

    public void faceToRush()
    {
        if (aniObj != null)
        {
            aniObj.SetActive(false);
        }
        if (faceRush != null)
        {
            faceRush.SetActive(true);
        }
    }

    public void faceToNormal()
    {
        if (!isDie)
        {
            if (aniObj != null)
            {
                aniObj.SetActive(true);
            }
            if (faceRush != null)
            {
                faceRush.SetActive(false);
            }
        }
    }
}
