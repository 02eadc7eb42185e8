using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as example/ does, on a fresh engine and a PlayerPrefs file of the test's own.
static class TestGame
{
	public static Host Boot(string prefsFile = null)
	{
		Engine.Reset();
		// Set before Host.Boot, so the game reads and writes a fresh temp file and not another
		// test's prefs.
		PlayerPrefs.FilePath = prefsFile ?? Path.GetTempFileName();
		return Host.Boot();
	}

	public static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}
}
