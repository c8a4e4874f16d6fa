/// <summary>
/// Balance widget, to show user's money.
/// This script has to be on the same game object as the UI Text you want to update.
/// </summary>

using UnityEngine;
using UnityEngine.UI;

public class UserBalanceWidget : MonoBehaviour {

	// The text of the UI that will show the money
	private Text BalanceText;

	// Use this for initialization
	void Start () {
		BalanceText = GetComponent<Text>();
		
		if(BalanceText == null){
			Debug.LogError("[UserBalanceWidget] Can't find Text component on this gameobject");
		}
		
		InvokeRepeating("UpdateBalanceWidget",0f,0.1f);
	}

	private void UpdateBalanceWidget(){
		BalanceText.text = UserWallet.CurrentBalance+"";
	}
}
