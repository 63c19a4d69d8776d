using UnityEngine;

/// <summary>
/// Key navigation of a page: Return clicks the focused button while its page is on top.
/// </summary>
public class MetroKeyNavigator
{
	public void SetCurrentFocus(MetroButton button)
	{
		button.AddSpecialKey(KeyCode.Return);
	}
}
