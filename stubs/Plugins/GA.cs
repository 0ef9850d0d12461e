// Stand-in for the GameAnalytics plug-in (GA.API.Design.NewEvent): each design event is
// appended, one line, to GA.log in Application.persistentDataPath. Nothing leaves the machine.

using System.Globalization;
using System.IO;

public static class GA
{
	public static readonly GA_API API = new GA_API();
}

public class GA_API
{
	public readonly GA_Design Design = new GA_Design();
}

public class GA_Design
{
	public void NewEvent(string eventName)
	{
		Write(eventName);
	}

	// The position follows the event name after a tab, as "(x, y, z)".
	public void NewEvent(string eventName, UnityEngine.Vector3 trackPosition)
	{
		Write(string.Format(CultureInfo.InvariantCulture, "{0}\t({1}, {2}, {3})",
			eventName, trackPosition.x, trackPosition.y, trackPosition.z));
	}

	private void Write(string line)
	{
		string folder = UnityEngine.Application.persistentDataPath;
		try
		{
			Directory.CreateDirectory(folder);
			File.AppendAllText(Path.Combine(folder, "GA.log"), line + "\n");
		}
		catch (IOException exception)
		{
			// Analytics never stops the game.
			UnityEngine.Debug.LogWarning("GA: could not write event: " + exception.Message);
		}
		catch (System.UnauthorizedAccessException exception)
		{
			UnityEngine.Debug.LogWarning("GA: could not write event: " + exception.Message);
		}
	}
}
