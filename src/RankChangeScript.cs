/*
 * Awake fills an upper and a lower rank entry from fixed values, ranks 10 and 11, and showCrown
 * styles any rank of five or less.
 */
using UnityEngine;
using PureMVC.Interfaces;

public class RankChangeScript : MonoBehaviour {
	public RankPlayer upPlayer;
	public RankPlayer downPlayer;

	void close(){

	}

	void Awake(){
		int rank = 10;
		upPlayer.name.text = "PlayerOne";
		// Ranks above 5 are shown as text in rank2, so rank 10 gives "10" here and "11" below.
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
	/// Ranks 1 to 3 also get a gold, silver or copper crown, and every rank sets the rank1 sprite;
	/// rank 4, for example, gives n_4 and no crown.
	/// </summary>
	void showCrown(RankPlayer player,int rank){
		switch(rank){
			case 1:
			player.crown.spriteName = "u_crown_gold";
			player.crown.enabled = true;
			break;
			case 2:
			player.crown.spriteName = "u_crown_silver";
			player.crown.enabled = true;
			break;
			case 3:
			player.crown.spriteName = "u_crown_copper";
			player.crown.enabled = true;
			break;
		}
		player.rank1.spriteName = "n_" + rank;
	}

}
