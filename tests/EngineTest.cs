/*
 * Gives every test a reset engine, a new temporary persistentDataPath so saved data starts empty,
 * random seed 1 and cleared logs. Dispose puts back the screen size, dpi and IAP test flags,
 * resets the engine again and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of every test: a fresh engine, time, input and PlayerPrefs folder, as a new run of the game would have.
public abstract class EngineTest : IDisposable
{
	/// <summary>
	/// Each instance gets a new GUID, and xUnit creates one instance per test.
	/// </summary>
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		UnityEngine.Random.InitState(1);
		Debug.print = false;
		Debug.messages.Clear();
	}

	public virtual void Dispose()
	{
		Screen.width = 1280;
		Screen.height = 720;
		Screen.dpi = 96;
		IAPManager.testPurchasesPaid = false;
		IAPManager.testActivePromotion = false;
		Engine.Reset();
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	protected static T Make<T>(string name = null) where T : Component
	{
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}

	protected static string[] Errors()
	{
		// Keeps only error and exception entries, so warnings do not fail a test.
		return Debug.messages.Where(m => m.Key == LogType.Error || m.Key == LogType.Exception).Select(m => m.Value).ToArray();
	}
}
