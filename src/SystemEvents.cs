/*
 * Static events that code anywhere can subscribe to, each raised through its matching On method.
 * Each On method skips the call when nobody has subscribed, because invoking a null event would
 * throw NullReferenceException. Handlers run one after another in the order they subscribed, and
 * since the class is static they stay attached until removed.
 */
using System;
using UnityEngine;

public static class SystemEvents
{
	public static event Action KeyValuesDatabaseCreationEvent;
	public static event Action<DatabaseContent> DatabaseContentLoadedEvent;
	public static event Action<string> DatabaseLoadedEvent;
	public static event Action AppResetEvent;
	public static event Action<KeyCode> KeyPressedEvent;
	public static event Action<IAP> PurchaseSuccessful;

	public static void OnKeyValuesDatabaseCreation()
	{
		if (KeyValuesDatabaseCreationEvent != null)
		{
			KeyValuesDatabaseCreationEvent();
		}
	}

	public static void OnDatabaseContentLoadedEvent(DatabaseContent databaseContent)
	{
		if (DatabaseContentLoadedEvent != null)
		{
			DatabaseContentLoadedEvent(databaseContent);
		}
	}

	public static void OnDatabaseLoadedEvent(string configId)
	{
		if (DatabaseLoadedEvent != null)
		{
			DatabaseLoadedEvent(configId);
		}
	}

	public static void OnPurchaseSuccessful(IAP iap)
	{
		if (PurchaseSuccessful != null)
		{
			PurchaseSuccessful(iap);
		}
	}

	public static void OnKeyPressedEvent(KeyCode key)
	{
		if (KeyPressedEvent != null)
		{
			KeyPressedEvent(key);
		}
	}
}
