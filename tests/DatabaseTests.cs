/*
 * Checks how config tables load at boot. They come first from the shipped resource files, then
 * from content the backend serves. That content is saved in PlayerPrefs with its version and hash
 * and is used when the backend is gone, unless it no longer validates or fails to parse. Also
 * checks how KeyValues converts entries on read.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;
using Xunit;

public class DatabaseTests : GameTest
{
	/// <summary>
	/// Tab-separated: a header row of Key and EN, then one row overriding txt_play.
	/// </summary>
	private const string NewStrings = "Key\tEN\ntxt_play\tRide!\n";

	[Fact]
	public void TablesLoadFromShippedFilesThenFromTheBackendsSavedCopy()
	{
		Boot();
		Assert.DoesNotContain("Could not parse config", Log);
		Assert.Equal("Play", "txt_play".Localize());
		Assert.Equal(LicenseID.License2, Database.BikesDB.GetBikeConfig("Rocket").LicenseID);
		Assert.Equal(5, Database.LicensesDB.GetConfig(LicenseID.License2).StampsRequired);

		// Put before Boot, since the table is loaded during the boot.
		PutBackendConfig("Strings", NewStrings);
		Boot();
		Assert.Equal("Ride!", "txt_play".Localize());

		// Restarted with a backend that no longer serves it, the saved copy is loaded first.
		System.IO.Directory.Delete("backend", true);
		Boot();
		Assert.Equal("Ride!", "txt_play".Localize());
	}

	[Fact]
	public void SavedCopyWhoseHashNoLongerMatchesFallsBackToTheShippedFile()
	{
		PutBackendConfig("Strings", NewStrings);
		Boot();
		System.IO.Directory.Delete("backend", true);

		Hashtable saved = PlayerPrefs.GetString("Strings", string.Empty).hashtableFromJson();
		// Content changed but its Hash left as saved, so the hash check fails and the shipped
		// Strings are used.
		saved["Content"] = "Key\tEN\ntxt_play\tTampered\n";
		PlayerPrefs.SetString("Strings", saved.toJson());
		Boot();

		Assert.Equal("Play", "txt_play".Localize());
		Assert.Contains("hashOK: False", Log);
	}

	[Fact]
	public void ContentOfAnotherVersionOrWithAChangedHashIsInvalid()
	{
		Boot();
		DatabaseContent content = new DatabaseContent("Strings", GameVersion.VERSION, NewStrings);
		Assert.True(content.IsValid());

		Hashtable otherVersion = content.ToJsonData();
		// Only the Version field differs from the content built above.
		otherVersion["Version"] = "0.9";
		Assert.False(DatabaseContent.FromJsonData(otherVersion).IsValid());

		Hashtable otherHash = content.ToJsonData();
		otherHash["Hash"] = Security.ComputeHash("something else");
		Assert.False(DatabaseContent.FromJsonData(otherHash).IsValid());
	}

	[Fact]
	public void ContentThatFailsToParseIsNotSavedAndTheTableParsedBeforeStays()
	{
		// A repeated key makes the KeyValues parse throw, a Prefabs cell with a number the
		// ActionProps one.
		PutBackendConfig("KeyValues", "Key\tValue\nXP_STUNT\t2\nXP_STUNT\t3\n");
		PutBackendConfig("ActionProps", "ActionPropsID\tPrefabs\tFrequency\tMinDistance\tMaxDistance\nbumps\t[\"ActionProps/Ramp\"]\t1\t0\t100\njumps\t[1]\t1\t0\t100\n");
		Boot();

		// Nothing is saved for the table that failed to parse, and its values stay those of the
		// shipped file.
		Assert.Equal(string.Empty, PlayerPrefs.GetString("KeyValues", string.Empty));
		Assert.Equal(160, Database.KeyValuesDB.Get(ACTIONPROPS.MAX_DISTANCE, 0));
		// ActionProps keeps its shipped rows, and none of the served ids appear.
		Assert.Equal(new[] { "ramps" }, Database.ActionPropsDB.GetActionPropsConfigs().Keys);
	}

	[Fact]
	public void KeyValuesConvertOnReadAndFallBackToTheDefault()
	{
		// abc can't convert, XP_ONEMETER is a float, one row has an empty key and
		// RATE_EVERY_N_GAME is absent.
		PutBackendConfig("KeyValues", "Key\tValue\nRATE_AFTER_LEVEL\tabc\nXP_ONEMETER\t0.5\nMULTIPLAYER_TIMER\t45\nADS_PLAY_FREE_STUFF_BUTTON\tTrue\n\t9\n");
		Boot();
		KeyValuesDatabase keyValues = Database.KeyValuesDB;

		Assert.Equal(45, keyValues.Get(MULTIPLAYER.TIMER, 60));
		Assert.Equal(0.5f, keyValues.Get(XP.ONEMETER, 0.1f));
		Assert.True(keyValues.Get(ADS.PLAY_FREE_STUFF_BUTTON, false));
		// Read as a string, the raw cell comes back.
		Assert.Equal("45", keyValues.Get(MULTIPLAYER.TIMER, string.Empty));
		// A failed conversion returns the default and logs the key.
		Assert.Equal(5, keyValues.Get(RATE.AFTER_LEVEL, 5));
		Assert.Equal(7, keyValues.Get(RATE.EVERY_N_GAME, 7));
		Assert.Contains("Invalid conversion for key: RATE_AFTER_LEVEL", Log);

		// On a device whose locale writes a comma before the decimals.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
		try
		{
			Assert.Equal(0.5f, keyValues.Get(XP.ONEMETER, 0.1f));
		}
		finally
		{
			// Restored in finally so a failing assert does not leave later code on fr-FR.
			CultureInfo.CurrentCulture = culture;
		}
	}
}
