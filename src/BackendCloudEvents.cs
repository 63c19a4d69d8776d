using System;

public static class BackendCloudEvents
{
	public static event Action GameLoadedFromCloudEvent;
}
