/*
 * Two helpers. A static factory returns a framed avatar icon for a user, falling back to a guest
 * icon when there is no user or no picture comes back. A price widget pairs the loot item's prefab
 * icon with the amount and hides itself when the amount is not positive.
 */
using UnityEngine;

public class MetroWidgetPlayerPicture
{
	public static MetroIcon Create(User user, float pictureSize, PictureSize size, float offsetX = 0f, float offsetY = 0f, float offsetZ = 0f)
	{
		MetroIcon icon = null;
		Vector3 offsetPos = new Vector3(offsetX, offsetY, offsetZ);
		if (user != null)
		{
			// Game Center users are fetched from the gameCenter platform, and all other users from
			// facebook.
			icon = PictureManager.GetPicture(user._id, (user._isGameCenterUser) ? SocialPlatform.gameCenter : SocialPlatform.facebook, size, pictureSize);
		}
		// Big pictures use 2.2/6.8 and others 0.9/2.75, times pictureSize; for example, big with
		// pictureSize 3.4 gives 2.2*3.4/6.8 = 1.1.
		float scale = ((size == PictureSize.big) ? 2.2f : 0.9f) * pictureSize / ((size == PictureSize.big) ? 6.8f : 2.75f);
		if (icon == null)
		{
			icon = MetroIcon.Create(MenuSpriteID.ICONGUEST, scale).SetOffset(offsetPos);
		}
		else
		{
			icon.SetOffset(offsetPos);
		}

		// The frame is added as a child of the avatar, with the same scale and offset.
		icon.Add(MetroIcon.Create(MenuSpriteID.AVATARFRAME, scale).SetOffset(offsetPos));

		return icon;
	}
}
public class MetroWidgetPrice : MetroWidget
{
	private MetroLabel _priceLabel;
	private MetroLabel _inventoryLabel;
	private Price _price;
	private bool _setColor;

	public static MetroWidgetPrice Create(Price price, bool setColor = true, float scale = 1f)
	{
		GameObject go = new GameObject(typeof(MetroWidgetPrice).ToString());
		return go.AddComponent<MetroWidgetPrice>().Setup(price, setColor, scale);
	}

	private MetroWidgetPrice Setup(Price price, bool setColor, float scale)
	{
		_price = price;
		_setColor = setColor;

		MetroGlue glue = MetroGlue.Create(Direction.horizontal);
		Add(glue);

		GameObject prefab = price.LootItem.Prefab;
		if (prefab != null)
		{
			MetroIcon icon = MetroIcon.Create(prefab, scale);
			glue.Add(icon);
		}
		else
		{
			// A spacer stands in when the item has no prefab, so the label keeps its place.
			glue.Add(MetroSpacer.Create());
		}

		_priceLabel = MetroLabel.Create(_price.Amount.ToString());
		if (_setColor)
		{
		}
		glue.Add(_priceLabel);

		// An amount of zero or less hides the widget at creation.
		if (price.Amount <= 0)
		{
			SetActive(false);
		}

		return this;
	}

	public void Refresh(Price price)
	{
		// The label text changes only when a different price is passed in. A non-positive amount
		// hides the widget, and nothing here makes it active again.
		if (price != _price)
		{
			_price = price;
			_priceLabel.SetText(_price.Amount.ToString());
		}
		if (price.Amount <= 0)
		{
			SetActive(false);
		}
	}
}
