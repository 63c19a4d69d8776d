/*
 * Builds the credits page as a vertical stack: the credits widget on top and a control row below
 * holding a back button that returns to the options page.
 */
using UnityEngine;
using System;
using Direction = PolyGeom2D.Direction;

public class MetroMenuCredits : MetroMenuPage
{
	// Miscellaneous
	// --------------------------------------
	protected override void OnStart()
	{
		MetroLayout mainLayout = MetroLayout.Create(Direction.vertical);
		Add(mainLayout);

		// Credits
		MetroWidget credits = MetroWidgetCredits.Create(PrefabSingleton<CameraGUI>.Instance.HalfScreenHeight);
		// Masses are relative shares, so 8 here against 2 for the control row gives the credits
		// about 80% of the height.
		credits.SetMass(8f);
		mainLayout.Add(credits);

		// Controls
		MetroLayout layout = MetroLayout.Create(Direction.horizontal);
		layout.SetMass(2f);
		mainLayout.Add(layout);

		layout.Add(MetroSpacer.Create(4f));

		MetroButton back = MetroButton.Create("txt_back");
		back.AddSpecialKey(KeyCode.Escape);
		layout.Add(back);
		back.OnButtonClicked += delegate {
			// Replace swaps this page for a new options page instead of stacking it.
			AutoSingleton<MetroMenuStack>.Instance.Replace(MetroMenuPage.Create<MetroMenuOptions>(), MetroAnimation.slideLeft);
		};
		base.OnStart();
	}
}
