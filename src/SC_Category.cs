/*
 * Collects the selectors under it, gives each an id made of the category name followed by the
 * selector name, and saves the chosen id in PlayerPrefs per category. Start applies the saved
 * choice again. Applying a colour recolours every ShopCustom_Color sprite, and applying an object
 * choice activates that selector's object and deactivates those of the other selectors.
 */
using UnityEngine;

public class SC_Category : MonoBehaviour {

	private const string Key_ActiveSelector = "SC_Category_ActiveSelector_";

	private SC_Selector[] Selectors;

	void Awake() {
		// Passing true includes inactive children, so hidden selectors also get their category and
		// id.
		Selectors = GetComponentsInChildren<SC_Selector>(true);
		foreach (SC_Selector s in Selectors) {
			s.SetParentCategory(this);
			s.SetUniqueId(name + s.name);
		}
	}

	void Start() {
		string kept = PlayerPrefs.GetString(Key_ActiveSelector + name, "");
		foreach (SC_Selector s in Selectors) {
			if (s.UniqueId == kept) {
				Apply(s);
			}
		}
	}

	public void SetActiveSelector(SC_Selector selector) {
		PlayerPrefs.SetString(Key_ActiveSelector + name, selector.UniqueId);
		PlayerPrefs.Save();
		Apply(selector);
	}

	private void Apply(SC_Selector selector) {
		SC_Selector_Color color = selector as SC_Selector_Color;
		if (color != null) {
			foreach (ShopCustom_Color c in FindObjectsOfType<ShopCustom_Color>()) {
				c.GetComponent<SpriteRenderer>().color = color.ItemColor;
			}
		}
		SC_Selector_GameObject chosen = selector as SC_Selector_GameObject;
		if (chosen != null) {
			foreach (SC_Selector s in Selectors) {
				SC_Selector_GameObject g = s as SC_Selector_GameObject;
				if (g != null) {
					g.ConcernedGameObject.SetActive(g == chosen);
				}
			}
		}
	}
}
