/*
 * Steps through a tutorial made of info pages. Moving past the last page removes the panel, stores
 * isNewPlayer as 1 and sends game_start.
 */
using UnityEngine;

public class NewPlayerScript : MonoBehaviour
{
    public GameObject[] info;
    public PageCtrl pagectrl;
    int currentPage;
    void Awake()
    {
        pagectrl.pageCount = info.Length +1;
    }

    /// <summary>
    /// On the first page left does nothing.
    /// </summary>
    void left()
    {
        if (currentPage == 0) return;
        info[currentPage].SetActive(false);
        currentPage--;
        info[currentPage].SetActive(true);
    }

    void right()
    {
        // Moving past the last index ends the tutorial; for example, with 3 pages, pressing right
        // on page 2 makes the index 3 and closes the panel.
        currentPage++;
        if (currentPage < info.Length)
        {
            info[currentPage - 1].SetActive(false);
            info[currentPage].SetActive(true);
        }
        else
        {
            currentPage = 0;
            UILayer.removePanel("NewPlayer");
            PlayerPrefs.SetInt("isNewPlayer", 1);
            MainFacade.instance.SendNotification("game_start");
        }
    }
}
