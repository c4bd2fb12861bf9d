/*
 * Boots the game with the command-line options and prints the screen, then reads standard input a
 * line at a time and turns each command into a Host call. After each command it prints that
 * command's error text, then every script error PlayerLoop recorded while it ran, each after "! ".
 * The screen is printed again only for "screen". Save data are written on quit and at the end of
 * input.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: boots the game and reads commands from standard input, one a line (see README).
/// Options: --auto (auto play), --viewer (viewer camera), --prefs FILE (where the save data live).
/// </summary>
public static class Program
{
	public static int Main(string[] iArgs)
	{
		// --prefs takes the argument after it as the PlayerPrefs file. It is set before Boot, so
		// the game reads its save data from there. When --prefs is the last argument it is
		// ignored.
		int aPrefs = Array.IndexOf(iArgs, "--prefs");
		if (aPrefs >= 0 && aPrefs + 1 < iArgs.Length) PlayerPrefs.FilePath = iArgs[aPrefs + 1];
		Host.Boot(iArgs.Contains("--auto"), iArgs.Contains("--viewer"));
		Console.Write(Host.Screen());
		string aLine;
		while ((aLine = Console.ReadLine()) != null)
		{
			// Splits into at most two parts at the first run of whitespace: "drag Start Pause"
			// gives "drag" and "Start Pause".
			string[] aWords = aLine.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
			if (aWords.Length == 0 || aWords[0].StartsWith("#")) continue;
			string aArgument = aWords.Length > 1 ? aWords[1].Trim() : "";
			// Each argument word becomes an invariant-culture float, or NaN when it is not a
			// number: "100 200" gives {100, 200} and "Pause" gives {NaN}.
			float[] aNumbers = aArgument.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
				.Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
			string aError = null;
			// Only the errors added past this count belong to this command.
			int aErrors = PlayerLoop.Errors.Count;
			switch (aWords[0])
			{
				case "tap":
					// A bare tap hits 10 pixels in from the top-left corner; screen y grows
					// upward, so the top is Screen.height.
					if (aArgument == "") Host.TapAt(10.0f, Screen.height - 10.0f);
					else if (aNumbers.Length == 2 && !float.IsNaN(aNumbers[0])) Host.TapAt(aNumbers[0], aNumbers[1]);
					else aError = Host.Tap(aArgument);
					break;
				case "drag":
					string[] aNames = aArgument.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					aError = aNames.Length == 2 ? Host.Drag(aNames[0], aNames[1]) : "drag FROM TO";
					break;
				case "press":
					if (aNumbers.Length == 2 && !float.IsNaN(aNumbers[0])) Host.Press(aNumbers[0], aNumbers[1]);
					else aError = Host.Press(aArgument);
					break;
				case "move":
					if (aNumbers.Length == 2 && !float.IsNaN(aNumbers[0])) Host.Move(aNumbers[0], aNumbers[1]);
					else aError = "move X Y";
					break;
				case "release": Host.Release(); break;
				case "back": Host.Back(); break;
				case "suspend": Host.Suspend(); break;
				case "resume": Host.Resume(); break;
				case "gui": aError = Host.TapLabel(aArgument); break;
				// With no argument it waits one second.
				case "wait": Host.Wait(aNumbers.Length > 0 ? aNumbers[0] : 1.0f); break;
				case "restart": Host.Restart(); break;
				case "screen": break;
				case "quit": PlayerPrefs.Save(); return 0;
				default: aError = "commands: tap [NAME | X Y], drag FROM TO, press [NAME | X Y], move X Y, release, back, suspend, resume, gui LABEL, wait SECONDS, restart, screen, quit"; break;
			}
			if (aError != null) Console.WriteLine("! " + aError);
			for (int i = aErrors; i < PlayerLoop.Errors.Count; i++) Console.WriteLine("! script error: " + PlayerLoop.Errors[i].Message);
			if (aWords[0] == "screen") Console.Write(Host.Screen());
		}
		PlayerPrefs.Save();
		return 0;
	}
}
