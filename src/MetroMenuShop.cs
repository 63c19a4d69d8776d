/*
 * Builds a shop page for one loot item, with one button for each shop config listed under that
 * item's ID, and reports the outcome through the callbacks passed to Setup. Setup stores the pause
 * flag that OnFocus reads, so it must run before the page gains focus. A click either spends the
 * config's price directly or hands off to the skin's can't-afford handler, and both paths lead to
 * PurchaseSuccessful. That method redeems the rewards, pops the menu stack and pushes a rewards
 * popup. The pause taken on focus is undone by the back button or by closing that popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using P31RestKit;

public class MetroMenuShop : MetroMenuPage
{
	/// <summary>
	/// When true, the game is paused each time this page gains focus and resumed either on BACK or
	/// when the rewards popup closes.
	/// </summary>
	private bool _pauseOnFocus;
	private MetroLabel _messageLabel;
	private Action _onSuccess = null;
	private Action _onFailure = null;

	/// <summary>
	/// Returns this page so the caller can push it. The item's ID from price picks both the title
	/// text and the shop configs; an empty config list leaves the button row empty, so only BACK
	/// can be used.
	/// </summary>
	public MetroMenuPage Setup(Price price, Action onSuccess, Action onFailure, bool pauseOnFocus = false)
	{
		this._pauseOnFocus = pauseOnFocus;
		this._onSuccess = onSuccess;
		this._onFailure = onFailure;
		MetroLayout mainLayout = MetroLayout.Create("center", Direction.vertical);
		this.Add(mainLayout);
		MetroLayout contentLayout = MetroLayout.Create(Direction.vertical).SetMass(9f);
		mainLayout.Add(contentLayout);
		MetroLabel titleLabel = MetroLabel.Create("PURCHASE MORE".Localize() + " " + price.LootItem.ID, null);
		titleLabel.SetFont(MetroSkin.FontVerySmall);
		contentLayout.Add(titleLabel);
		MetroWidget center = MetroLayout.Create(Direction.vertical).SetMass(2f);
		contentLayout.Add(center);
		MetroLayout buttonsRow = MetroLayout.Create(Direction.horizontal);
		center.Add(buttonsRow);
		this._messageLabel = MetroLabel.Create(string.Empty, null);
		this._messageLabel.SetMass(3f);
		List<ShopConfig> configs = Database.ShopDB.GetConfigs(price.LootItem.ID);
		using (List<ShopConfig>.Enumerator enumerator = configs.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				// Declared inside the loop, so each click handler captures its own config rather
				// than the last one enumerated.
				ShopConfig config = enumerator.Current;
				MetroButton button = MetroButton.Create();
				buttonsRow.Add(button);
				MetroLayout buttonLayout = MetroLayout.Create(Direction.vertical);
				button.Add(buttonLayout);
				MetroIcon icon = MetroIcon.Create(config.Icon, 1f);
				icon.SetMass(2f);
				buttonLayout.Add(icon);
				// Each button stacks the config's icon, the item's price and, below a spacer, the
				// config's own price.
				MetroWidgetPrice itemPrice = MetroWidgetPrice.Create(price, true, 1f);
				buttonLayout.Add(itemPrice);
				buttonLayout.Add(MetroSpacer.Create(0.5f));
				MetroWidgetPrice configPrice = MetroWidgetPrice.Create(config.Price, true, 1f);
				buttonLayout.Add(configPrice);
				button.OnButtonClicked += delegate
				{
					// When the player can afford the price it is spent directly, and the rewards
					// are granted in the expense's completion callback.
					if (AutoSingleton<LootManager>.Instance.CanAfford(config.Price))
					{
						AutoSingleton<LootManager>.Instance.Expense(config.Price, delegate
						{
							this.PurchaseSuccessful(config.Rewards);
						}, null, true);
					}
					else
					{
						// The can't-afford handler gets the same reward path for success and the
						// onFailure parameter (not the field) for failure.
						MetroSkin.HandleCantAfford(config.Price, delegate
						{
							this.PurchaseSuccessful(config.Rewards);
						}, onFailure, false);
					}
				};
			}
		}
		MetroLayout backRow = MetroLayout.Create(Direction.horizontal);
		contentLayout.Add(backRow);
		MetroButton back = MetroButton.Create("BACK", null);
		// BACK pops the page, resumes if this page paused the game, then reports failure to the
		// caller.
		back.OnButtonClicked += delegate
		{
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.slideUp);
			if (this._pauseOnFocus)
			{
				AutoSingleton<PauseManager>.Instance.Resume();
			}
			if (this._onFailure != null)
			{
				this._onFailure();
			}
		};
		backRow.Add(back);
		return this;
	}

	public override void OnFocus()
	{
		if (this._pauseOnFocus)
		{
			AutoSingleton<PauseManager>.Instance.Pause();
		}
		base.OnFocus();
	}

	private void PurchaseSuccessful(RewardGroup rewardGroup)
	{
		// The rewards are redeemed before the popup is built, and the same list is passed to the
		// popup to display.
		List<Reward> rewards = rewardGroup.GetRewards();
		rewards.ForEach(delegate(Reward r)
		{
			r.Redeem();
		});
		AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.slideUp);
		// Undoes the pause taken in OnFocus once the rewards are seen, before the caller's success
		// callback runs.
		MetroPopupRewards page = MetroMenuPage.Create<MetroPopupRewards>().Setup("txt_popupRewardsPurchaseTitle", "txt_popupRewardsPurchaseDescr", rewards, delegate
		{
			if (this._pauseOnFocus)
			{
				AutoSingleton<PauseManager>.Instance.Resume();
			}
			if (this._onSuccess != null)
			{
				this._onSuccess();
			}
		}, null);
		AutoSingleton<MetroMenuStack>.Instance.Push(page, MetroAnimation.popup);
	}
}
