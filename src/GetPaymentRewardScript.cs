/*
 * Fills a payment reward panel. The three-value overload sets the bubble, diamond and ceiling
 * labels. The diamond-only overload hides the title, bubble, ceiling and strength objects first.
 * GetReward closes the panel by notification.
 */
using UnityEngine;

public class GetPaymentRewardScript : MonoBehaviour {
	public UILabel bubbleNumLabel;
	public UILabel diamondsNumLabel;
	public UILabel cellingNumLabel;
	public GameObject bubbleObj;
	public GameObject cellingObj;
	public GameObject strengthObj;
	public GameObject title;

	public void setRewardInfo(string bubbleNum,string diamonds,string celling)
	{
		bubbleNumLabel.text = bubbleNum;
		diamondsNumLabel.text = diamonds;
		cellingNumLabel.text = celling;
	}

	public void setRewardInfo(string diamonds)
	{
		title.SetActive(false);
		bubbleObj.SetActive(false);
		cellingObj.SetActive(false);
		strengthObj.SetActive(false);
		diamondsNumLabel.text = diamonds;
	}

    private void GetReward()
    {
        MainFacade.instance.SendNotification("payment_reward", new object[] { false });
    }
}
