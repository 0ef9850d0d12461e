/*
 * Read-only view of one test's outcome: state, message, names, id, success flag, duration and
 * stack trace.
 */
using UnityEngine;

namespace UnityTest
{
	public interface ITestResult
	{
		TestResultState ResultState { get; }
		string Message { get; }
		bool Executed { get; }
		string Name { get; }
		string FullName { get; }
		string Id { get; }
		bool IsSuccess { get; }
		double Duration { get; }
		string StackTrace { get; }
	}
}
