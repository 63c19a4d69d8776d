using UnityEngine;

/// <summary>
/// From the KeyValues' level on, asks the player every few times to rate the game in the store,
/// until they say yes.
/// </summary>
public class RateGameManager : AutoSingleton<RateGameManager>
{
	private const string CountKey = "RateGameCount";
	private const string StoreUrl = "market://details?id=com.example.bikestunts";

	public void RateGame()
	{
		int count = int.Parse(Preference.GetString(CountKey, "0"));
		if (count < 0 || AutoSingleton<LevelsManager>.Instance.Current.Value < Database.KeyValuesDB.Get(RATE.AFTER_LEVEL, 3))
		{
			return;
		}

		count++;
		Preference.SetString(CountKey, count.ToString());
		if (count % Database.KeyValuesDB.Get(RATE.EVERY_N_GAME, 5) == 0)
		{
			MetroPopupYesNoLater popup = MetroMenuPage.Create<MetroPopupYesNoLater>().Setup("txt_rateGameTitle", "txt_rateGameMsg", "txt_yes", "txt_no");
			popup.OnButtonYes(() => Answer(true));
			popup.OnButtonNo(() => Answer(false));
			AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
		}
	}

	private void Answer(bool rate)
	{
		AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
		if (rate)
		{
			// A negative count asks no more.
			Preference.SetString(CountKey, "-1");
			Application.OpenURL(StoreUrl);
		}
	}
}
