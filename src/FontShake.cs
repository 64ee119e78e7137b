/*
 * Pulses the object's scale for one second at one unit per second, then sets it to one and removes
 * this component.
 */
using UnityEngine;

public class FontShake : MonoBehaviour
{
    float time = 1f;
    float currentTime = 0;
    // Update is called once per frame
    void Update()
    {
        currentTime += Time.deltaTime;
        // Grows until 0.3 s, shrinks from 0.3 to 0.6 s, grows from 0.6 to 0.8 s and shrinks after
        // 0.8 s, so the net change is about zero; at exactly 0.8 s the final branch grows.
        if (currentTime > 0.6f && currentTime < 0.8f)
        {
            transform.localScale = transform.localScale + Vector3.one * Time.deltaTime * 1;
        }
        else if (currentTime >= 0.3f && currentTime <= 0.6f)
        {
            transform.localScale = transform.localScale - Vector3.one * Time.deltaTime * 1;
        }
        else if (currentTime > 0.8f)
        {
            transform.localScale = transform.localScale - Vector3.one * Time.deltaTime * 1;
        }
        else
        {
            transform.localScale = transform.localScale + Vector3.one * Time.deltaTime * 1;
        }

        if (currentTime > 1f)
        {
            transform.localScale = Vector3.one;
            Destroy(this);
        }
    }
}
