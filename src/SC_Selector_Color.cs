using UnityEngine;

public class SC_Selector_Color : SC_Selector {
	/// <summary>
	/// Color that will be applied to the active selector.
	/// This color is set in the editor with the component.
	/// </summary>
	public Color ItemColor;
}
