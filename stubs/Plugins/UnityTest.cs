// Stand-in for the Unity Test Tools plug-in: the outcome of one test, as ITestResult reports it.

namespace UnityTest
{
	public enum TestResultState
	{
		Inconclusive,
		NotRunnable,
		Skipped,
		Ignored,
		Success,
		Failure,
		Error,
		Cancelled
	}
}
