/*
 * Holds the names of tunable settings, grouped into small classes, and the KeyValuesDatabase that
 * stores their raw values. Each constant is meant to match a Key cell in the KeyValues table. The
 * match is exact and case-sensitive, because the dictionary uses the default string comparer.
 * KeyValuesDatabase keeps every value as text and converts it only when Get<T> is called, so one
 * table can serve ints, floats, bools and strings.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// These names are const, so their text is copied into every caller when it is compiled.
/// </summary>
public class ADS
{
	public const string REWARD_CONFIG = "ADS_REWARD_CONFIG";
	public const string INTERSTITIAL_SESSION_COUNT = "ADS_INTERSTITIAL_SESSION_COUNT";
	public const string INTERSTITIAL_TYPE_CONFIG = "ADS_INTERSTITIAL_TYPE_CONFIG";
	public const string MEDIATOR_CONFIG = "ADS_MEDIATOR_CONFIG";
	public const string PLAY_FREE_STUFF_BUTTON = "ADS_PLAY_FREE_STUFF_BUTTON";
	public const string VIDEO_TOKEN = "ADS_VIDEO_TOKEN";
	public const string FREE_STUFF_PLACEMENT_CONFIG = "ADS_FREE_STUFF_PLACEMENT_CONFIG";
	public const string TAPJOY_REWARD = "ADS_TAPJOY_REWARD";
}
/// <summary>
/// Unlike const names, public static fields are read at run time and can be reassigned by any code.
/// </summary>
public class XP
{
	public static string STUNT = "XP_STUNT";
	public static string ONEMETER = "XP_ONEMETER";
}
public class BACKEND
{
    public static string PROFILE_PUT_TIMER = "BACKEND_PROFILE_PUT_TIMER";
	public static string LOGIN_TIMER_ONPAUSE = "BACKEND_LOGIN_TIMER_ONPAUSE";
	public static string CLOUD_AUTH_TIMER_ONPAUSE = "BACKEND_CLOUD_AUTH_TIMER_ONPAUSE";
    public static string USE_CLOUD = "BACKEND_USE_CLOUD";
}
public class SOCIAL_CONFIG
{
	public static string LOGIN_TIMER_ONPAUSE = "SOCIAL_LOGIN_TIMER_ONPAUSE";
}
public class CRATE
{
    public static string ITEMS = "CRATE_ITEMS";
    public static string MIN_ITEMS = "CRATE_MIN_ITEMS";
    public static string MAX_ITEMS = "CRATE_MAX_ITEMS";
}
public class FACEBOOK
{
    public static string MAX_FRIENDS = "FACEBOOK_MAX_FRIENDS";
    public static string SELECT_ALL_FRIENDS = "FACEBOOK_SELECT_ALL_FRIENDS";
    public static string SELECT_ALL_MAX = "FACBEOOK_SELECT_ALL_MAX";
	public static string LIKE_REWARD = "FACEBOOK_LIKE_REWARD";
	public static string MAX_PICTURES = "FACEBOOK_MAX_PICTURES";
}
public class GAMECENTER
{
	public const string SELECT_ALL_MAX = "GAMECENTER_SELECT_ALL_MAX";
	public const string SELECT_ALL_FRIENDS = "GAMECENTER_SELECT_ALL_FRIENDS";
	public const string MAX_FRIENDS = "GAMECENTER_MAX_FRIENDS";
	public const string MAX_PICTURES = "GAMECENTER_MAX_PICTURES";
}
public class GOOGLEPLAY
{
	public const string SELECT_ALL_MAX = "GOOGLEPLAY_SELECT_ALL_MAX";
	public const string SELECT_ALL_FRIENDS = "GOOGLEPLAY_SELECT_ALL_FRIENDS";
	public const string MAX_FRIENDS = "GOOGLEPLAY_MAX_FRIENDS";
}
public class MULTIPLAYER
{
    public static string RETRY_BASE_PRICE = "MULTIPLAYER_RETRY_BASE_PRICE";
    public static string RETRY_POW = "MULTIPLAYER_RETRY_POW";
    public static string TIMER = "MULTIPLAYER_TIMER";
    public static string UNLOCK_LEVEL = "MULTIPLAYER_UNLOCK_LEVEL";
    public static string WIN_PRICE = "MULTIPLAYER_WIN_PRICE";
    public static string REPLAY_VERSION = "MULTIPLAYER_REPLAY_VERSION";

    public static string MODE_ENABLED = "MULTIPLAYER_MODE_ENABLED";
	public static string RANDOM_ENABLED = "MULTIPLAYER_RANDOM_ENABLED";
}
public class LOBBY
{
    public static string PULL_UPDATE_TIMER = "LOBBY_PULL_UPDATE_TIMER";
}
public class PROPS
{
    public static string PROBABILITY = "PROPS_PROBABILITY";
}
public class SHOP
{
    public static string STARS_FOR_BUCKS = "SHOP_STARS_FOR_BUCKS";
    
}
public class ACTIONPROPS
{
    public static string MIN_DISTANCE = "ACTIONPROPS_MIN_DISTANCE";
    public static string MAX_DISTANCE = "ACTIONPROPS_MAX_DISTANCE";
}
public class PICKUPS
{
    public static string MIN_DISTANCE = "PICKUPS_MIN_DISTANCE";
    public static string MAX_DISTANCE = "PICKUPS_MAX_DISTANCE";
}
public class STUNTS
{
    public static string DECAY = "STUNTS_DECAY";
    public static string MAX_DECAY = "STUNTS_MAX_DECAY";
    public static string MAX_ITEMS = "STUNTS_MAX_ITEMS";
}
public class STATS
{
    public static string MAX_VALUE = "STATS_MAX_VALUE";
}

public class RECEIPT
{
    public static string UNKNOWN_VALIDATION = "RECEIPT_UNKNOWN_VALIDATION";
}

public class GROUND
{
	public static string SAMPLING1_MAX = "GROUND_SAMPLING1_MAX";
	public static string SAMPLING1_MIN = "GROUND_SAMPLING1_MIN";
	public static string SAMPLING1_FACTOR = "GROUND_SAMPLING1_FACTOR";
	public static string SAMPLING1_START = "GROUND_SAMPLING1_START";
	public static string SAMPLING1_NOISEY = "GROUND_SAMPLING1_NOISEY";

	public static string SAMPLING2_START = "GROUND_SAMPLING2_START";
	public static string SAMPLING2_NOISEY = "GROUND_SAMPLING2_NOISEY";
	public static string SAMPLING2_FACTOR = "GROUND_SAMPLING2_FACTOR";

	public static string HMAX_CUTOFF_DISTANCE = "GROUND_HMAX_CUTOFF_DISTANCE";
	public static string H1_MIN = "GROUND_H1_MIN";
	public static string H1_MAX = "GROUND_H1_MAX";
	public static string H2_MIN = "GROUND_H2_MIN";
	public static string H2_MAX = "GROUND_H2_MAX";

	public static string SLOPE_NOISEY = "GROUND_SLOPE_NOISEY";
	public static string SLOPE_FACTOR = "GROUND_SLOPE_FACTOR";
}

public class TUTORIAL
{
	public static string SLAM_TARGET = "TUTORIAL_SLAM_TARGET";
	public static string SLAM_LEVEL = "TUTORIAL_SLAM_LEVEL";
}

public class BIKE
{
	public static string MEGA_BOOST_FACTOR = "BIKE_MEGA_BOOST_FACTOR";
}

public class RATE
{
	public static string EVERY_N_GAME = "RATE_EVERY_N_GAME";
	public static string AFTER_LEVEL = "RATE_AFTER_LEVEL";
}

public class PLAYHAVEN
{
	public const string ON_BOOT_ENABLED = "PLAYHAVEN_ON_BOOT_ENABLED";
	public const string ON_MAINMENU_ENABLED = "PLAYHAVEN_ON_MAINMENU_ENABLED";
	public const string ON_DECLINE_IAP_ENABLED = "PLAYHAVEN_ON_DECLINE_IAP_ENABLED";
	public const string EVERY_3_RACE_ENABLED = "PLAYHAVEN_EVERY_3_RACE_ENABLED";
	public const string EVERY_5_RACE_ENABLED = "PLAYHAVEN_EVERY_5_RACE_ENABLED";
	public const string EVERY_7_RACE_ENABLED = "PLAYHAVEN_EVERY_7_RACE_ENABLED";
}

public class BLACK_MARKET_OFFER
{
	public const string MIN_PRICE_SCALE = "BLACK_MARKET_OFFER_MIN_PRICE_SCALE";
	public const string MAX_PRICE_SCALE = "BLACK_MARKET_OFFER_MAX_PRICE_SCALE";
	public const string MIN_HOURS = "BLACK_MARKET_OFFER_MIN_HOURS";
	public const string MAX_HOURS = "BLACK_MARKET_OFFER_MAX_HOURS";
	public const string BUCKS_ONLY = "BLACK_MARKET_OFFER_BUCKS_ONLY";
	public const string OCCURENCE = "BLACK_MARKET_OFFER_OCCURENCE";
	public const string MIN_LEVEL = "BLACK_MARKET_OFFER_MIN_LEVEL";
	public const string ENABLED = "BLACK_MARKET_OFFER_ENABLED";
}

public class MISSIONS
{
	public const string COMPLETED_REWARD = "MISSIONS_COMPLETED_REWARD";
	public const string PROGRESS_CEILING = "MISSIONS_PROGRESS_CEILING";
}

/// <summary>
/// Maps each Key cell to its Value cell as raw text. Readers convert the text on demand through
/// Get&lt;T&gt; and supply a default for missing or bad values.
/// </summary>
public class KeyValuesDatabase : BackedDatabase
{
    private Dictionary<string, string> _data;

    public KeyValuesDatabase()
    {
    }

    public override string GetConfigName()
    {
        return "KeyValues";
    }

    protected override void ParseConfig(string config)
    {
        var data = new Dictionary<string, string>();

        var database = new CSVData(config, '\t');

        for (var i = 0; i < database.Count; i++)
        {
            string key = database.GetString(i, "Key");
            string value = database.GetString(i, "Value");

            // Rows with an empty Key are skipped. An empty Value is still stored as an empty
            // string.
            if (key != string.Empty)
            {
                // A repeated Key makes Add throw, which leaves _data holding the previous table.
                data.Add(key, value);
            }
        }

        // The new table is swapped in whole, so readers never see a half-filled dictionary.
        _data = data;
    }

    /// <summary>
    /// Returns def when the key is absent, without logging. Otherwise the stored text is converted
    /// with Convert.ChangeType, so T must be a type that ChangeType can produce from a string. For
    /// example, "1.5" read as float gives 1.5. "abc" read as int throws FormatException, which is
    /// caught and turned into def. "1" read as bool also fails, because string-to-bool conversion
    /// accepts only "True" or "False".
    /// </summary>
    public T Get<T>(string key, T def)
    {
        T convertedValue;

        try
        {
            // The table writes numbers with a dot, whatever the device's locale.
            convertedValue = _data.ContainsKey(key) ? (T)Convert.ChangeType(_data[key], typeof(T), System.Globalization.CultureInfo.InvariantCulture) : def;
        }
        catch (Exception)
        {
            // Logs the key but not the bad value, then falls back to the caller's default.
            UnityEngine.Debug.LogWarning("KeyValueDatabase: Invalid conversion for key: " + key);
            convertedValue = def;
        }

        return convertedValue;
    }
}
