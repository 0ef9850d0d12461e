// Stand-in for the UniRate plug-in (the "rate this app" prompt): shows nothing, and records
// that the prompt was asked for and that events were logged.

public class UniRate
{
	private static UniRate instance;

	public static UniRate Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new UniRate();
			}

			return instance;
		}
	}

	// Times the game asked for the prompt: RateIfNetworkAvailable, and LogEvent(true).
	public int PromptsRequested { get; private set; }

	// Significant events logged (a finished race is one).
	public int EventsLogged { get; private set; }

	// The options menu's rate button (action 3000).
	public void RateIfNetworkAvailable()
	{
		PromptsRequested++;
	}

	// Counts a significant event; canPromptForRating says whether the prompt may follow it
	// (a finished race logs with false).
	public void LogEvent(bool canPromptForRating)
	{
		EventsLogged++;
		if (canPromptForRating)
		{
			PromptsRequested++;
		}
	}
}
