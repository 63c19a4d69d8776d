// Stand-in for the PlayHaven offers SDK. There is no offers server here: a content request shows
// nothing.
using System;

namespace PlayHaven
{
	public class PlayHavenManager
	{
		public static readonly PlayHavenManager instance = new PlayHavenManager();

		public bool defaultShowsOverlayImmediately = true;

		public void ContentRequest(string placement, bool showsOverlayImmediately)
		{
			Console.WriteLine("PlayHaven: no content for " + placement + ".");
		}
	}
}
