/*
 * Starts VidCoin at scene start when GameConstants enables it and supplies a non-empty game id;
 * otherwise it logs an error or does nothing.
 */
using UnityEngine;
using com.vidcoin.mini;

public class VidCoinManualStarter : MonoBehaviour {

	void Start(){
		if(GameConstants.Instance.UseVidCoin == true){
			if(!string.IsNullOrEmpty(GameConstants.Instance.VidCoinGameId)){
				VidCoin.StartWithGameId(GameConstants.Instance.VidCoinGameId);
			}else{
				Debug.LogError("[VidCoinManualStarter] Can't start VidCoin because no GameId is set in GameConstants");
			}
		}
	}
}
