using UnityEngine;

public class SC_Selector_GameObject : SC_Selector {
	/// <summary>
	/// The GameObjects to which the ShopCustomizer component is attached.
	/// </summary>
	public GameObject ConcernedGameObject;
}
