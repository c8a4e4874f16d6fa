/*
 * An empty component with no behaviour, because Start and Update are blank.
 */
using UnityEngine;

public class ShopCustom_Color : MonoBehaviour {
	void Start () {
	}

	void Update () {
	
	}
}
