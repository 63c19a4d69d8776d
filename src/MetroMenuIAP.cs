/*
 * Builds a popup that offers in-app purchases of bucks or stars, chosen by the price's LootItem
 * ID. Any ID other than buck is labelled and listed as stars. Setup lays out one framed column per
 * purchase returned by IAPManager, each with an icon, reward amounts, an optional bonus line and a
 * buy button. For bucks it also adds a Facebook like offer, and it ends with a bottom row holding
 * back and an optional free-stuff button. Setup subscribes OnPurchaseSuccessful to
 * SystemEvents.PurchaseSuccessful and Cleanup removes it. A success pops the page, calls the
 * success callback and pushes a confirmation. Back pops the page and calls the failure callback.
 * Cleanup calls OnDeclineIAP unless a purchase succeeded.
 */
using PolyGeom2D;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MetroMenuIAP : MetroPopupPage
{
	/// <summary>
	/// When set, a successful purchase pauses the game while the confirmation popup shows, unless
	/// it was already paused.
	/// </summary>
	private bool _pauseOnFocus;
	/// <summary>
	/// Set by OnPurchaseSuccessful and checked by Cleanup to decide whether to report a decline.
	/// </summary>
	private bool _purchaseSuccessful;

	private MetroLabel _messageLabel;
	private Action _onSuccess;
	private Action _onFailure;

	public MetroMenuPage Setup(Price price, Action onSuccess, Action onFailure, bool pauseOnFocus = false)
	{
		_pauseOnFocus = pauseOnFocus;
		_onSuccess = onSuccess;
		_onFailure = onFailure;

		_width = 1f;
		_height = 1f;
		// Subscribed here and removed in Cleanup, so the handler stays attached for the page's
		// lifetime.
		SystemEvents.PurchaseSuccessful += OnPurchaseSuccessful;

		MetroLayout mainLayout = MetroLayout.Create("center", Direction.vertical);
		Add(mainLayout);

		MetroWidget contentLayout = MetroLayout.Create(Direction.vertical).SetMass(9f);
		mainLayout.Add(contentLayout);

		// Title
		MetroLabel descriptionLabel = MetroLabel.Create("txt_IAPPurchaseMore".Localize() + " " + (price.LootItem.ID == "buck" ? "txt_IAPBucks".Localize() : "txt_IAPStars".Localize()));
		descriptionLabel.SetStyle(MetroStyle.UnderlinedCenteredTitle);
		descriptionLabel.SetMass(0.15f);
		contentLayout.Add(descriptionLabel);

		//spacer
		contentLayout.Add(MetroSpacer.Create(0.05f));

		// main part
		MetroWidget center = MetroLayout.Create(Direction.vertical).SetMass(0.65f);
		contentLayout.Add(center);

		// First sub layout
		MetroLayout firstCenterLayout = MetroLayout.Create(Direction.horizontal);
		center.Add(firstCenterLayout);

		//Message label
		_messageLabel = MetroLabel.Create(string.Empty);
		_messageLabel.SetMass(3f);

		if (price.LootItem.ID == "buck")
		{
			CreateFacebookFreeOfferButton(firstCenterLayout);
		}

		//IAP buttons
		foreach (IAP iap in AutoSingleton<IAPManager>.Instance.GetPurchases(price.LootItem.ID))
		{
			// Copied into a per-iteration local so that each buy delegate captures its own IAP
			// rather than the shared loop variable.
			IAP iapCopy = iap;
			MetroLayout layout = MetroLayout.Create(Direction.vertical);
			layout.AddSlice9Background(MetroSkin.Slice9MenuFrame, MetroSlice9.Slice9Content.full);
			layout.SetPadding(0.25f, 1f);
			firstCenterLayout.Add(layout);

			// Icon
			MetroIcon iconIAP = MetroIcon.Create(iapCopy.Icon, Device.IsTablet() ? 0.75f : 1f);
			// The icon uses scale 0.75 on tablets and 1 otherwise. When no icon is created, a
			// spacer of the same mass 2 takes its place so the columns stay aligned.
			if (iconIAP != null)
			{
				iconIAP.SetMass(2f);
				layout.Add(iconIAP);
			}
			else
			{
				layout.Add(MetroSpacer.Create(2f));
			}

			// Message
			foreach (Reward r in iapCopy.GetRewards())
			{
				// Only LootItemReward entries are shown, each as a price widget built from its
				// item and amount.
				if (r is LootItemReward)
				{
					LootItemReward reward = (LootItemReward)r;
					MetroWidgetPrice rewardPrice = MetroWidgetPrice.Create(new Price(reward.Inventory.LootItem, r.GetAmount()));
					layout.Add(rewardPrice);
				}
			}

			//Max value (bonus)
			if (iapCopy.Bonus > 0)
			{
				// For example, a Bonus of 20 gives "20% BONUS!", which on tablets goes through
				// Wrap(8).
				string bonusMsg = iapCopy.Bonus.ToString() + "% BONUS!";
				MetroLabel message = MetroLabel.Create(Device.IsTablet() ? bonusMsg.Wrap(8) : bonusMsg);
				message.SetFont(MetroSkin.FontVerySmall);
				message.SetColor(Color.yellow);
				message.SetMass(0.6f);
				layout.Add(message);
			}
			else
			{
				layout.Add(MetroSpacer.Create(0.5f));
			}

			// Buy button
			MetroButton buy = MetroButton.Create(iapCopy.DefaultPrice);
			layout.Add(buy);
			buy.SetPadding(0f, 0f);
			buy.OnButtonClicked += delegate
			{
				// This only starts the purchase. A success comes back through
				// SystemEvents.PurchaseSuccessful.
				AutoSingleton<IAPManager>.Instance.Buy(iapCopy);
			};
		}

		// Back to menu
		contentLayout.Add(MetroSpacer.Create(0.03f));

		MetroLayout bottomRow = MetroLayout.Create(Direction.horizontal);
		// Inside this row, back takes mass 0.4 and the spacer takes 0.6.
		bottomRow.SetMass(0.17f);
		contentLayout.Add(bottomRow);
		MetroButton back = MetroButton.Create("txt_back");
		back.AddSpecialKey(KeyCode.Escape);
		back.SetMass(0.4f);
		back.OnButtonClicked += delegate
		{
			// Pops first, then reports the non-purchase through the failure callback.
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.slideUp);
			if (_onFailure != null)
			{
				_onFailure();
			}
		};
		bottomRow.Add(back);
		bottomRow.Add(MetroSpacer.Create(0.6f));

		// Aller aux annonces
		MetroButton watchVideoButton = FreeStuffUIHandler.GetFreeStuffStoreButton();
		if (watchVideoButton != null)
		{
			bottomRow.Add(watchVideoButton);
		}

		return this;
	}

	protected override void Cleanup()
	{
		SystemEvents.PurchaseSuccessful -= OnPurchaseSuccessful;

		if (!_purchaseSuccessful)
		{
			AutoSingleton<GamePlayHavenManager>.Instance.OnDeclineIAP();
		}

		base.Cleanup();
	}

	private void CreateFacebookFreeOfferButton(MetroWidget parent)
	{
		//Facebook button if eligible
		if (!AutoSingleton<PersistenceManager>.Instance.FacebookLikeRewardCollected)
		{
			// Fetch functionnal value
			string likeRewardJson = Database.KeyValuesDB.Get<string>(FACEBOOK.LIKE_REWARD, string.Empty);
			List<Reward> rewards = RewardFactory.FromArrayList(likeRewardJson.arrayListFromJson()).GetRewards();

			if (rewards != null && rewards.Count > 0)
			{
				// Container layout
				MetroLayout content = MetroLayout.Create(Direction.vertical);
				content.AddSlice9Background(MetroSkin.Slice9MenuFrame, MetroSlice9.Slice9Content.full);
				content.SetPadding(0.25f, 1f);
				parent.Add(content);

				//Rewards in layout (same design as IAP to blend with it)
				MetroIcon bucksIcon = MetroIcon.Create(MenuSpriteID.BUCKS, 1f);
				bucksIcon.SetMass(2f);
				content.Add(bucksIcon);

				// Only the first reward is displayed and handed to the like handler.
				LootItemReward r = (LootItemReward)rewards[0];
				MetroWidgetPrice rewardPrice = MetroWidgetPrice.Create(new Price(r.Inventory.LootItem, rewards[0].GetAmount()));
				content.Add(rewardPrice);
				content.Add(MetroSpacer.Create(0.5f));

				//Like request button
				MetroButton button = MetroButton.Create();
				button.SetStyle(MetroStyle.Facebook);
				content.Add(button);
				button.SetPadding(0f, 0f);

				MetroLayout buttonLayout = MetroLayout.Create(Direction.horizontal);
				button.Add(buttonLayout);
				buttonLayout.Add(MetroSpacer.Create(Device.IsTablet() ? 0.2f : 0.4f));
				buttonLayout.Add(MetroIcon.Create(MenuSpriteID.ICONFACEBOOK, 1.5f));
				MetroWidget text = MetroLabel.Create("txt_otherFacebookLike").SetFont(Device.IsTablet() ? MetroSkin.FontVerySmall : MetroSkin.FontSmall);
				buttonLayout.Add(text);
				buttonLayout.Add(MetroSpacer.Create(0.4f));

				//Add facebook behavior
				FacebookLikeReward fb = button.gameObject.AddComponent<FacebookLikeReward>();
				// The callback runs when the reward is collected. It removes this whole column,
				// and the reflow then lets the IAP columns take its space.
				fb.Setup(rewards[0],
					delegate
					{
						//On Reward Collected
						content.Destroy();
						parent.Reflow(); //Fix layout
					});

				button.OnButtonClicked += delegate
				{
					fb.LikeBikeTrip();
				};
			}
		}
	}

	public override void OnFocus()
	{
		base.OnFocus();
	}

	private void OnPurchaseSuccessful(IAP p)
	{
		// Set first so that Cleanup does not report a decline.
		_purchaseSuccessful = true;
		AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.slideUp);
		if (_onSuccess != null)
		{
			_onSuccess();
		}
		// With pauseOnFocus, the game is paused while the success message shows, and OK resumes
		// it, unless it was paused before.
		bool pausedHere = _pauseOnFocus && !AutoSingleton<PauseManager>.Instance.IsPaused();
		if (pausedHere)
		{
			AutoSingleton<PauseManager>.Instance.Pause();
		}

		string title = "txt_purchaseSuccessTitle";
		string message = "txt_purchaseSuccessMsg";
		MetroPopupMessage popup = MetroMenuPage.Create<MetroPopupMessage>().Setup(title, message, "txt_ok", delegate {
			if (pausedHere) {
				AutoSingleton<PauseManager>.Instance.Resume();
			}
		});
		// Pushed after this page has been popped, so the confirmation sits on the page underneath.
		AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
	}
}
