/*
 * Fills the rubbish detail panel. Owned entries show their sprite and a name and intro split on
 * '#', and other entries show a placeholder; close sends rubbish_info with false.
 */
using UnityEngine;

public class RubbishInfo : MonoBehaviour {
	public int rubbishNo;
	public UILabel rubbishIntro;
	public UILabel name;
	public UISprite rubbishSprite;
	public UISprite col;



	public void setRubbishInfo()
	{
		string type = "laji_" + rubbishNo;
		if (EncapsulateUserItems.userItemsDic.ContainsKey(type)) 
		{
			rubbishSprite.spriteName = type;
			// rubbishNo is 1-based here, and the text needs a '#', or reading index 1 throws.
			string rubbishInfo = I18N.text(ViewConstants.rubbishLabels[rubbishNo - 1]);
			string[] rubbishLabels = rubbishInfo.Split('#');
			name.text = rubbishLabels[0];
			rubbishIntro.text = rubbishLabels[1];
		} 
		else 
		{
			rubbishSprite.spriteName = "noImg";
			name.text = I18N.text(1035);
			rubbishIntro.text = "";
		}
		rubbishSprite.MakePixelPerfect();
	}
	
	private void close()
	{
		object[] data = new object[1];
		data[0] = false;
		MainFacade.instance.SendNotification("rubbish_info", data);
	}
}
