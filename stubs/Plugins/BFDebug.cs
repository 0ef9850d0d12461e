// Stand-in for BFDebug, the maker's shared debug helper: logging and asserts that report a
// failure through UnityEngine.Debug.LogError and let the code go on (nothing is thrown).

public static class BFDebug
{
	public static void Log(string message)
	{
		UnityEngine.Debug.Log(message);
	}

	public static void Assert(bool condition)
	{
		if (!condition)
		{
			Fail();
		}
	}

	// Fails on null, on a destroyed Unity object and on an empty string.
	public static void Assert(object value)
	{
		bool missing;
		if (value is UnityEngine.Object)
		{
			missing = (UnityEngine.Object)value == null;
		}
		else
		{
			missing = value == null;
		}

		if (missing || (value is string && ((string)value).Length == 0))
		{
			Fail();
		}
	}

	// Marks a value as deliberately unused; does nothing.
	public static void NotUsed(object value)
	{
	}

	private static void Fail()
	{
		UnityEngine.Debug.LogError("Assertion failed\n" + System.Environment.StackTrace);
	}
}
