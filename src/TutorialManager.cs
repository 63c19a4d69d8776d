using System;

/// <summary>
/// Shows each tutorial once: a popup with its title and message (txt_tutorial_TYPE and
/// txt_tutorial_TYPEMsg), remembered in the player's progress.
/// </summary>
public class TutorialManager : AutoSingleton<TutorialManager>
{
	/// <summary>
	/// A tutorial's popup: its message and the picture of the move it teaches.
	/// </summary>
	public static void ShowTutorialPopup(string title, string message, string buttonText, string sprite, Action onClose)
	{
		MetroPopupMessage popup = MetroMenuPage.Create<MetroPopupMessage>().Setup(title, message, buttonText, onClose);
		popup.Add(MetroIcon.Create(sprite, 3f));
		AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
	}

	/// <summary>
	/// onClose runs once the popup is closed, or at once when the tutorial was shown before, which
	/// returns false.
	/// </summary>
	public bool MaybeShowTutorial(TutorialType type, Action onClose)
	{
		return MaybeShowTutorial(type, onClose, false);
	}

	/// <summary>
	/// With quietIfShown, a tutorial shown before does not run onClose either.
	/// </summary>
	public bool MaybeShowTutorial(TutorialType type, Action onClose, bool quietIfShown)
	{
		string key = "tutorialShown_" + type;
		if (Preference.GetString(key, string.Empty) == "1")
		{
			if (!quietIfShown)
			{
				onClose();
			}
			return false;
		}
		Preference.SetString(key, "1");
		Preference.Save();
		string title = "txt_tutorial_" + type;
		AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroPopupMessage>().Setup(title, title + "Msg", "txt_ok", onClose), MetroAnimation.popup);
		return true;
	}

	/// <summary>
	/// Whether the end screen's tutorial is due, until shown: the slamming one from the level
	/// TUTORIAL_SLAM_LEVEL (none set: never); the gas can's once a run picked one up; a powerup's
	/// once the player can afford it.
	/// </summary>
	public bool IsTutorialActive(TutorialType type)
	{
		if (Preference.GetString("tutorialShown_" + type, string.Empty) == "1")
		{
			return false;
		}
		switch (type)
		{
		case TutorialType.firstCanPowerup:
			return AutoSingleton<GameStatsManager>.Instance.Overall.GetOverall(GameStats.BikeStats.Type.gasCansPickedUp) > 0;
		case TutorialType.firstOverdrivePowerup:
			return AutoSingleton<LootManager>.Instance.CanAfford(Database.PowerupsDB.GetPrice("overdrive"));
		case TutorialType.firstSpringPowerup:
			return AutoSingleton<LootManager>.Instance.CanAfford(Database.PowerupsDB.GetPrice("spring"));
		case TutorialType.slamming:
			return AutoSingleton<LevelsManager>.Instance.Current.Value >= Database.KeyValuesDB.Get<int>(TUTORIAL.SLAM_LEVEL, int.MaxValue);
		}
		return false;
	}
}
