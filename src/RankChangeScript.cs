using UnityEngine;
using PureMVC.Interfaces;

/// <summary>
/// Shows two adjacent ranks: the upper player and the one just below.
/// </summary>
public class RankChangeScript : MonoBehaviour {
	public RankPlayer upPlayer;
	public RankPlayer downPlayer;

	void close(){

	}

	void Awake(){
		int rank = 10;
		upPlayer.name.text = "PlayerOne";
		// Ranks above 5 use a text label; ranks 1 to 5 use a number sprite.
		if (rank > 5) {
			upPlayer.rank1.enabled = false;
			upPlayer.rank2.enabled = true;
			upPlayer.rank2.text = rank.ToString ();
		}else{
			showCrown (upPlayer, rank);
		}
		upPlayer.scores.text = 1321.ToString ();

		downPlayer.name.text = "PlayerTwo";
		if ((rank+1) > 5) {
			downPlayer.rank1.enabled = false;
			downPlayer.rank2.enabled = true;
			downPlayer.rank2.text = (rank+1).ToString ();
		}else{
			showCrown (downPlayer, rank+1);
		}
		downPlayer.scores.text = 11.ToString ();
	}

	/// <summary>
	/// Only ranks 1 to 3 get a crown. The sprite name "n_" plus the rank must exist for ranks up to
	/// 5.
	/// </summary>
	void showCrown(RankPlayer rankp,int rank){
		switch(rank){
			case 1:
			rankp.crown.spriteName = "u_crown_gold";
			rankp.crown.enabled = true;
			break;
			case 2:
			rankp.crown.spriteName = "u_crown_silver";
			rankp.crown.enabled = true;
			break;
			case 3:
			rankp.crown.spriteName = "u_crown_copper";
			rankp.crown.enabled = true;
			break;
		}
		rankp.rank1.spriteName = "n_" + rank;
	}

}
