// Stand-in for the PlayHaven offers SDK. There is no offers server here: a content request shows
// nothing.
using System;

public static class PlayHaven
{
	public static void RequestContent(string placement)
	{
		Console.WriteLine("PlayHaven: no content for " + placement + ".");
	}
}
