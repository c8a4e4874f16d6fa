/// <summary>
/// User wallet.
/// This script manage UserWallet and indicate if an item is purchased or not..
/// </summary>

using UnityEngine;

public class UserWallet : MonoBehaviour {
	
	// Class constructor.
	public UserWallet ()
	{
	}
	
	// user's money const.
	private static int m_CurrentBalance = 0;
	
	// get user's current balance.
	public static int CurrentBalance 
	{
		get 
		{
			m_CurrentBalance =PlayerPrefs.GetInt("currentBalance");	
			return m_CurrentBalance;
		}
	}
	
	// get user's absolute balance.
	public static int AbsoluteBalance 
	{
		get 
		{
			int absoluteB = PlayerPrefs.GetInt("currentBalance");
			return absoluteB;
		}
	}
	
	// check if item with id "itemId" is purchased as needed.
	public static bool IsPurchased(string itemId)
	{	
		if (PlayerPrefs.GetInt(itemId) == 0)
		{		
			return false;
		}
		return true;
	}
	
	// add an amount of n coins to current user balance.
	public static void AddMoneyToBalance(int n)
	{	
		if (n < 0)
		{
			Debug.LogError("[UserWallet] Can't add a negative value to balance");
			return;
		}
		
		m_CurrentBalance =PlayerPrefs.GetInt("currentBalance");
	
		m_CurrentBalance +=n;		
		Debug.Log("Money added");
		PlayerPrefs.SetInt("currentBalance",m_CurrentBalance);
		
		// for now absolute Balance == currentBalance.
		int absoluteB = PlayerPrefs.GetInt("currentBalance");
		PlayerPrefs.SetInt("absoluteBalance" , absoluteB);
		
		PlayerPrefs.Save();
		
	}
	
	// remove an amount of n coins from current user balance.
	public static void RemoveMoneyFromBalance(int n)
	{
		if (n < 0)
		{
			Debug.LogError("[UserWallet] Can't remove negative value to balance");
			return;
		}
		m_CurrentBalance =PlayerPrefs.GetInt("currentBalance");
		
		m_CurrentBalance -= n ;		
		PlayerPrefs.SetInt("currentBalance",m_CurrentBalance);		
		PlayerPrefs.Save();
	}
	
	// define user's balance when needed.
	public static void SetUserBalance(int n)
	{
		m_CurrentBalance = n;
		PlayerPrefs.SetInt("currentBalance",m_CurrentBalance);
		PlayerPrefs.Save();
	}
}
