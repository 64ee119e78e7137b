/*
 * Switches a map button between hidden and shown art and drives its new marker. The marker is on
 * only while the PlayerPrefs int under the given label is above 0, and show refreshes it from
 * _label.
 */
using UnityEngine;

public class MapButton : MonoBehaviour 
{
    public GameObject isNew;
    public GameObject hideCompoment;
    public GameObject showCompoment;

    public string _label;

	public void show()
    {
        hideCompoment.SetActive(false);
        showCompoment.SetActive(true);
        changeNew(_label);
    }

    public void hide()
    {
        hideCompoment.SetActive(true);
        showCompoment.SetActive(false);
    }

    public void changeNew(string label)
    {
        if (isNew != null)
        {
            if (PlayerPrefs.GetInt(label) <= 0)
            {
                isNew.SetActive(false);
            }
            else
            {
                isNew.SetActive(true);
            }
        }
    }
}
