/*
 * Chooses the ship's weapon from Available and shows its name in the "Gun Name Text" object. The
 * chosen index is saved in PlayerPrefs so the same weapon is restored on the next Start.
 * SwitchToNextGun cycles through the list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GunManager : MonoBehaviour {

	private const string SelectedWeaponIndexKey = "user_SelectedWeaponIndex";
	public List<Weapon> Available = new List<Weapon>();
	private int SelectedGunIndex;
	Text gunNameText;

	// Use this for initialization
	void Start () {
		gunNameText = GameObject.Find ("Gun Name Text").GetComponent<Text>();
		// A saved index past the end falls back to 0, e.g. a stored 3 with two weapons. Available
		// must hold at least one weapon, since index 0 is still read.
		SelectedGunIndex = PlayerPrefs.GetInt (SelectedWeaponIndexKey, 0);
		if (SelectedGunIndex > Available.Count - 1)
			SelectedGunIndex = 0;
		
		Ship.Instance.EquippedWeapon = Available[SelectedGunIndex];
		gunNameText.text = Ship.Instance.EquippedWeapon.name;
	}

	/// <summary>
	/// Temporary method to swap gun
	/// </summary>
	public void SwitchToNextGun()
	{
		// Wraps around: with three weapons, index 2 becomes 3 and then 0.
		SelectedGunIndex += 1;
		if (SelectedGunIndex > Available.Count - 1)
			SelectedGunIndex = 0;
		
		Ship.Instance.EquippedWeapon = Available[SelectedGunIndex];	
		
		gunNameText.text = Ship.Instance.EquippedWeapon.name;
		
		PlayerPrefs.SetInt (SelectedWeaponIndexKey, SelectedGunIndex);
	}
}
