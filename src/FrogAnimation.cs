/*
 * Spawns a water-drop particle effect as a child at a fixed local offset and plays it once at
 * start. Update then counts time and, every 13.6 seconds, restarts the frog's Animator and replays
 * the drop, so the two stay in step.
 */
using UnityEngine;

public class FrogAnimation : MonoBehaviour
{
    #region
    public GameObject forgObj;
    #endregion

    #region

    public GameObject dropPrefab;
    ParticleSystem dropParticle;
    #endregion

    void Start()
    {
        //创建水滴动画
        GameObject drop = GameObject.Instantiate(dropPrefab, transform);
        drop.transform.localRotation = Quaternion.identity;
        drop.transform.localPosition = new Vector3(0.19f, 0, 4f);
        // The prefab must contain a child named "bo" with a ParticleSystem, or this line throws.
        dropParticle = drop.transform.Find("bo").GetComponent<ParticleSystem>();
        dropParticle.Play();
    }
    float timeOff;
    // Update is called once per frame
    void Update()
    {
        timeOff += Time.deltaTime;

        if (timeOff >= 13.6)
        {
            forgObj.GetComponent<Animator>().Play(0);
            // The counter is reset to zero rather than reduced by 13.6, so any overshoot from the
            // last frame is dropped.
            timeOff = 0;
            Debug.Log("青蛙动画");
            dropParticle.Play();
        }

    }
}
