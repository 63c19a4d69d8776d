using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A locked bike sold at a discount until the offer ends. Discount multiplies the bike's price.
/// </summary>
public class BlackMarketOffer
{
	public Bike Bike { get; private set; }
	public float Discount { get; private set; }
	public DateTime End { get; private set; }
	public bool HasOfferBeenShown { get; set; }

	public BlackMarketOffer(Bike bike, float discount, DateTime end)
	{
		Bike = bike;
		Discount = discount;
		End = end;
	}

	public Price Price
	{
		get { return new Price(Bike.Price.LootItem, Mathf.RoundToInt(Bike.Price.Amount * Discount)); }
	}

	public Hashtable ToJsonData()
	{
		Hashtable data = new Hashtable();
		data["BikeID"] = Bike.BikeConfig.BikeID;
		data["Discount"] = Discount;
		data["End"] = End.Ticks.ToString();
		data["Shown"] = HasOfferBeenShown;
		return data;
	}

	/// <summary>
	/// Null when nothing is saved or the bike is no longer sold.
	/// </summary>
	public static BlackMarketOffer FromJsonData(Hashtable data)
	{
		string bikeID = JsonUtil.ExtractString(data, "BikeID", string.Empty);
		Bike bike = AutoSingleton<BikesManager>.Instance.GetAllBikes().Find(b => b.BikeConfig.BikeID == bikeID);
		if (bike == null)
		{
			return null;
		}
		BlackMarketOffer offer = new BlackMarketOffer(bike, JsonUtil.ExtractFloat(data, "Discount", 1f), new DateTime(long.Parse(JsonUtil.ExtractString(data, "End", "0")), DateTimeKind.Utc));
		offer.HasOfferBeenShown = data["Shown"] is bool && (bool)data["Shown"];
		return offer;
	}
}
