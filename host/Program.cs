// The start: plays the engine player's part. It builds what the first scene holds, runs the
// frame loop and reads the player's commands, one a line, from standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		new GameObject("GameBoot").AddComponent<GameBoot>();
		PlayerLoop.Frame(PlayerLoop.FrameTime);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
			switch (words[0])
			{
				case "":
					break;
				case "wait":
					PlayerLoop.Run(float.Parse(argument, CultureInfo.InvariantCulture));
					break;
				case "screen":
					Console.Write(MenuScreen.Print());
					break;
				case "click":
					if (!MenuScreen.Click(argument))
					{
						Console.WriteLine("No button shows " + argument);
					}
					PlayerLoop.Frame(PlayerLoop.FrameTime);
					break;
				case "key":
					// The key is down for one frame; a page it opens is built on the next.
					Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), argument));
					PlayerLoop.Frame(PlayerLoop.FrameTime);
					PlayerLoop.Frame(PlayerLoop.FrameTime);
					break;
				case "hold":
					Input.Hold((KeyCode)Enum.Parse(typeof(KeyCode), argument));
					PlayerLoop.Frame(PlayerLoop.FrameTime);
					break;
				case "release":
					Input.Release((KeyCode)Enum.Parse(typeof(KeyCode), argument));
					PlayerLoop.Frame(PlayerLoop.FrameTime);
					break;
				case "drag":
					// drag DX DY TEXT: a finger from the label showing TEXT, moved by DX, DY pixels
					// (y up), let go.
					string[] drag = argument.Split(new[] { ' ' }, 3);
					if (!MenuScreen.Drag(drag[2], new Vector3(float.Parse(drag[0], CultureInfo.InvariantCulture), float.Parse(drag[1], CultureInfo.InvariantCulture), 0f)))
					{
						Console.WriteLine("No widget shows " + drag[2]);
					}
					PlayerLoop.Frame(PlayerLoop.FrameTime);
					break;
				case "quit":
					return;
				default:
					Console.WriteLine("Unknown command: " + words[0]);
					break;
			}
			if (Application.IsQuitting)
			{
				return;
			}
		}
	}
}
