// The console host: plays the engine's part, from the Splash scene, one command a line.
using System;
using System.Globalization;
using System.Linq;
using ControlFreak2;
using UnityEngine;

Scenes.Add();
// Loading builds Splash and sends Awake and Start to its scripts before the first command is read.
Engine.Load("Splash");
string line;
// Reading stops at end of input, or once a script calls Application.Quit, which sets Engine.quit.
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	// Bad numbers, unknown names and missing words only print a message, and the loop goes on; an
	// exception of any other type ends the host.
	try
	{
		Run(words);
	}
	catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException || e is IndexOutOfRangeException)
	{
		Console.WriteLine("Cannot carry out '" + line + "': " + e.Message);
	}
}

static void Run(string[] words)
{
	switch (words[0])
	{
		case "wait":
			// Runs whole frames at 60 per second: "wait 0.5" runs 30 frames of 1/60 s, any
			// fraction of a frame is dropped, and a quit ends the loop early.
			for (int frame = (int)(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); frame > 0 && !Engine.quit; frame--)
				Engine.Frame(1 / 60f);
			break;
		case "click":
			// "click Class.Method [arg]" calls a public method on the first active script of that
			// class. The optional word is the method's one argument, parsed as an int when the
			// parameter is an int. One frame then runs.
			var (script, method) = Script(words[1]);
			var handler = script?.GetType().GetMethod(method);
			if (handler == null)
				throw new ArgumentException("no such script or handler");
			var parameters = handler.GetParameters();
			handler.Invoke(script, parameters.Length == 0 ? null : new object[] { parameters[0].ParameterType == typeof(int) ? int.Parse(words[2]) : words[2] });
			Engine.Frame(1 / 60f);
			break;
		case "key":
			// The key is held for exactly one frame, so CF2Input.GetKey reads true only in that
			// frame's Update.
			var key = Enum.Parse<KeyCode>(words[1]);
			CF2Input.held.Add(key);
			Engine.Frame(1 / 60f);
			CF2Input.held.Remove(key);
			break;
		case "set":
			var (target, name) = Script(words[1]);
			var field = target?.GetType().GetField(name);
			if (field == null)
				throw new ArgumentException("no such script or field");
			// The text is converted to the field's type with invariant culture, so "set
			// GameMaster.TimeLeft 0.5" stores 0.5.
			field.SetValue(target, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
			Engine.Frame(1 / 60f);
			break;
		case "pref":
			// Text that parses as an int is stored with SetInt and any other text with SetString,
			// so "pref AL2 1" saves an int and "pref MusicOn True" saves a string; no frame runs.
			if (int.TryParse(words[2], out var number))
				PlayerPrefs.SetInt(words[1], number);
			else
				PlayerPrefs.SetString(words[1], words[2]);
			break;
		case "show":
			Console.WriteLine("time scale " + Time.timeScale);
			// Prints each active object with its Text, or else its Image fill, and then its audio
			// state; a missing component converts to false through Object's bool operator.
			foreach (var g in Engine.Objects.Where(g => g.activeSelf))
			{
				var text = g.GetComponent<UnityEngine.UI.Text>();
				var image = g.GetComponent<UnityEngine.UI.Image>();
				var audio = g.GetComponent<AudioSource>();
				Console.WriteLine(g.name + (text ? ": " + text.text : image ? ": fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture) : "")
					+ (audio ? (audio.isPlaying ? " (playing" : " (stopped") + (audio.mute ? ", muted)" : ")") : ""));
			}
			break;
		default:
			throw new ArgumentException("unknown command");
	}
}

// Finds the script named before the dot on the loaded scene's active objects; the member name follows it.
static (MonoBehaviour, string) Script(string classDotMember)
{
	var parts = classDotMember.Split('.');
	// Only scripts on active objects are searched, and when several share the class name the first
	// in object order wins; a name with no dot throws IndexOutOfRangeException at parts[1].
	var script = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == parts[0]);
	return (script, parts[1]);
}
