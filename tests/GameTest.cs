using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine's state is static, as Unity's is, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene of the host's build list afresh, runs frames and reads what the game logged.
/// </summary>
public abstract class GameTest
{
	readonly StringWriter log = new StringWriter();

	static GameTest()
	{
		Scenes.Add();
	}

	protected void Begin(string scene)
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Finished;
		Engine.quit = false;
		System.Console.SetOut(log);
		Engine.Load(scene);
	}

	protected static void Wait(float seconds)
	{
		for (int frame = (int)(seconds * 60); frame > 0; frame--)
			Engine.Frame(1 / 60f);
	}

	protected int Logged(string line)
	{
		return Regex.Matches(log.ToString(), Regex.Escape(line)).Count;
	}

	protected static string Scene
	{
		get { return Engine.Scenes[Application.loadedLevel].name; }
	}

	protected static T Find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}

	protected static GameObject Named(string name)
	{
		return Engine.Objects.First(g => g.name == name);
	}
}
