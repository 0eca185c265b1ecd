/*
 * Keeps static game-coin and car-coin balances that each purchase lowers by its price, plus a
 * player index copied from SelectPlayer.
 */
using UnityEngine;

public class PlayerDate : MonoBehaviour {
	
	
	public int playerIndex;
	public static int gameCoin;
	public static int carCoin;
	
	public static void useGameCoinBuy(int price) {
		gameCoin-=price;
	}
	
	public static void useCarCoinBuy(int price) {
		carCoin-=price; 
	}
	
	void loadplayerdate() {
		playerIndex = SelectPlayer.currentplayer;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
