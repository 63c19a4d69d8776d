using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the black market's offer, saved under "BlackMarketOffer". From the KeyValues' minimum
/// level on, a new offer comes once the last one has ended or its bike was bought.
/// </summary>
public class BlackMarketManager : AutoSingleton<BlackMarketManager>
{
	private const string SaveKey = "BlackMarketOffer";

	private BlackMarketOffer _offer;

	protected override void OnAwake()
	{
		_offer = BlackMarketOffer.FromJsonData(Preference.GetString(SaveKey, "{}").hashtableFromJson());
		base.OnAwake();
	}

	/// <summary>
	/// The offer on now, or null.
	/// </summary>
	public BlackMarketOffer GenerateBlackMarketOffer()
	{
		if (_offer != null && (_offer.End < DateTime.UtcNow || AutoSingleton<BikesManager>.Instance.IsBikeUnlocked(_offer.Bike)))
		{
			_offer = null;
		}

		KeyValuesDatabase values = Database.KeyValuesDB;
		List<Bike> locked = AutoSingleton<BikesManager>.Instance.GetLockedBikes();
		if (_offer == null && locked.Count > 0 && AutoSingleton<LevelsManager>.Instance.Current.Value >= values.Get(BLACK_MARKET_OFFER.MIN_LEVEL, 2))
		{
			float discount = UnityEngine.Random.Range(values.Get(BLACK_MARKET_OFFER.MIN_PRICE_SCALE, 0.6f), values.Get(BLACK_MARKET_OFFER.MAX_PRICE_SCALE, 0.8f));
			float hours = UnityEngine.Random.Range(values.Get(BLACK_MARKET_OFFER.MIN_HOURS, 12f), values.Get(BLACK_MARKET_OFFER.MAX_HOURS, 24f));
			_offer = new BlackMarketOffer(locked[UnityEngine.Random.Range(0, locked.Count)], discount, DateTime.UtcNow.AddHours(hours));
			Save();
		}
		return _offer;
	}

	public void Save()
	{
		Preference.SetString(SaveKey, _offer == null ? "{}" : _offer.ToJsonData().toJson());
	}
}
