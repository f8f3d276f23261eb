// The start: one short example program that does the engine's part and no more. It lays out a scene in
// code, as the editor's scene would hold it, runs frames, and reads typed commands from standard
// input, one a line. The tests build their scenes with the same code.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Example
{
	public static void Main(string[] args)
	{
		// The first argument is the scene, defaulting to dive; the mode is the first later
		// argument that is not "touch"; touch is set if any argument is "touch". For "cap touch",
		// the scene is cap, the mode falls back to Orbit and touch is true.
		Build(args.FirstOrDefault() ?? "dive", args.Skip(1).FirstOrDefault(a => a != "touch"), args.Contains("touch"));
		string line;
		// Commands run until the end of standard input, and each one's output is written before
		// the next line is read.
		while ((line = Console.ReadLine()) != null)
			Console.Write(Run(line));
	}

	// Scenes: dive (TwoPointTravel with LANNORIX_sideBar), plain (TwoPointTravel_plain with
	// LANNORIX_sideBar_plain) and cap (TwoPointTravel with LANNORIX_sideBar_plain and CapRemoval). The
	// mode is Web, Orbit or MagicWall; touch sets the side bar's uTouch.
	public static void Build(string scene, string mode = null, bool touch = false)
	{
		Engine.Clear();
		// With no mode given, cap runs in Orbit and the other scenes run in Web.
		mode = mode ?? (scene == "cap" ? "Orbit" : "Web");
		RenderSettings.fog = false;
		RenderSettings.fogColor = new Color(0.5f, 0.5f, 0.5f);
		RenderSettings.fogDensity = 0.01f;
		RenderSettings.skybox = new Material { name = "skybox" };

		var camera = Place("Main Camera", -31.24f, 3.7f, 28.25f);
		camera.transform.eulerAngles = new Vector3(0, 82.57f, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<DepthOfFieldEffect>().enabled = false;
		var focusAbove = Place("Focus Above", -31.24f, 0, 60);
		var focusBelow = Place("Focus Below", -31.5f, -58, 40);
		var orbitZoom = camera.AddComponent<OrbitZoom>();
		orbitZoom.target = focusAbove.transform;
		// Both camera scripts orbit Focus Above, but only the one for the chosen mode starts
		// enabled.
		orbitZoom.enabled = mode == "Orbit";
		var touchCamera = camera.AddComponent<TouchSystemCamera>();
		touchCamera.target = focusAbove.transform;
		touchCamera.distance = 40;
		touchCamera.enabled = mode == "MagicWall";

		// The variables are dynamic, so the assignments below reach either class's fields by name
		// at run time; a field the chosen class lacks throws only when its line runs.
		dynamic travel = scene == "plain" ? (Component)camera.AddComponent<TwoPointTravel_plain>() : camera.AddComponent<TwoPointTravel>();
		dynamic sideBar = scene == "dive" ? (Component)camera.AddComponent<LANNORIX_sideBar>() : camera.AddComponent<LANNORIX_sideBar_plain>();
		// Blanks runs before the target and uTouch assignments, but it writes only texture and
		// skin fields.
		Blanks(sideBar);
		sideBar.target = focusAbove.transform;
		sideBar.uTouch = touch;
		travel.MagicWall = mode == "MagicWall";
		travel.Web = mode == "Web";
		travel.Orbit = mode == "Orbit";
		travel.key = KeyCode.Space;
		travel.camera1 = camera;
		travel.focusAbove = focusAbove;
		travel.focusBelow = focusBelow;
		travel.s = Place("s", 0, 50, 0);
		travel.fLight = Place("fLight", -31.24f, 2, 60);
		travel.part = Emitter("Oil", false);
		travel.bubbles = Emitter("Bubbles", false);
		travel.OrbitZoom = orbitZoom;
		travel.TouchSystemCamera = touchCamera;
		// In the cap scene, travel's LANNORIX_sideBar field is left unset.
		if (scene != "cap")
			travel.LANNORIX_sideBar = sideBar;
		travel.gText = Place("Depth Text", 0, 0, 0).AddComponent<GUIText>();
		travel.gText.enabled = false;

		if (scene == "dive")
		{
			var underWater = camera.AddComponent<UnderWater>();
			underWater.underwaterLevel = 0;
			underWater.topWater = Place("Top Water", -31.24f, 0, 40);
			underWater.bottomWater = Place("Bottom Water", -31.24f, 0, 40);
			// Bottom Water starts inactive while Top Water stays active.
			underWater.bottomWater.active = false;
			underWater.DepthOfFieldEffect = camera.GetComponent<DepthOfFieldEffect>();
			underWater.camera1 = camera.GetComponent<Camera>();
			underWater.effect1 = Emitter("Effect 1", false);
			underWater.effect2 = Emitter("Effect 2", false);
			// Of the three effects, only the third emits from the start.
			underWater.effect3 = Emitter("Effect 3", true);
			underWater.TwoPointTravel = travel;
			underWater.noSkybox = new Material { name = "noSkybox" };

			var clickable = Place("BOP", -31.5f, -56, 40).AddComponent<Clickable>();
			clickable.codeParent = camera;
			clickable.thisObjectInfo = "The blowout preventer sits on the wellhead.";
			clickable.gText = Place("Tag Text", 0, 0, 0).AddComponent<GUIText>();
			clickable.gText.enabled = false;
			clickable.tagText = "BOP";
			Place("Fish", -20, -30, 45).AddComponent<SmoothRandomPosition>().range = new Vector3(2, 1, 2);
			Place("Seagull", -25, 8, 50).AddComponent<SeagullSoundHeat>();
			// What a seagull's cry leaves behind, for the heat to drain.
			SeagullSoundHeat.heat = 1;
		}
		if (scene == "cap")
		{
			var capRemoval = Place("Stack", -31.5f, -57, 40).AddComponent<CapRemoval>();
			Blanks(capRemoval);
			capRemoval.cam = camera;
			// The cap removal and the travel share the one Oil emitter object.
			capRemoval.part = travel.part;
			capRemoval.part2 = Emitter("Flow", true);
			// Setting the minimum and maximum emission to the same value gives Flow a steady rate
			// of 100.
			capRemoval.part2.GetComponent<ParticleEmitter>().minEmission = capRemoval.part2.GetComponent<ParticleEmitter>().maxEmission = 100;
			capRemoval.cap = Place("Cap", -31.5f, -55, 40);
			capRemoval.newStuff = Place("New Stuff", -31.5f, -45, 40);
			capRemoval.newStuff2 = Place("New Stuff 2", -31.5f, -45, 42);
			capRemoval.newStuff3 = Place("New Stuff 3", -31.5f, -75, 44);
			Place("Boat", -10, 0, 60).AddComponent<CircleRotation>();
		}
	}

	static GameObject Place(string name, float x, float y, float z)
	{
		var gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(x, y, z);
		return gameObject;
	}

	static GameObject Emitter(string name, bool emit)
	{
		var gameObject = Place(name, -31.5f, -57, 40);
		gameObject.AddComponent<ParticleEmitter>().emit = emit;
		return gameObject;
	}

	// Blank named placeholders for the textures and skins that the scene would hold.
	static void Blanks(object component)
	{
		// This walks the component's public fields and replaces only those typed Texture2D or
		// GUISkin. Each one gets a new instance named after the field, so Show can skip them.
		foreach (var field in component.GetType().GetFields())
			if (field.FieldType == typeof(Texture2D) || field.FieldType == typeof(GUISkin))
			{
				var blank = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
				blank.name = field.Name;
				field.SetValue(component, blank);
			}
	}

	/// <summary>
	/// Returns the first object in Engine.objects with that name, or null if there is none; with
	/// duplicate names the earliest one wins.
	/// </summary>
	public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }

	// One typed command; what it prints is returned.
	public static string Run(string line)
	{
		// Runs of spaces count as one. A blank line gives no words, so the switch takes its
		// default branch and reports an unknown command.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.FirstOrDefault())
			{
				case "key": Press(words[1], 1); break;
				case "hold": Press(words[1], int.Parse(words[2])); break;
				case "click":
					// The repeat count is the optional fourth word. "click 100 200 3" runs three
					// frames, with the mouse going down only on the first and held on the other
					// two.
					for (int i = 0; i < (words.Length > 3 ? int.Parse(words[3]) : 1); i++)
						Click(Number(words[1]), Number(words[2]), i == 0, null);
					break;
				// An unknown object name throws here and is reported as "cannot read".
				case "pick": Click(Number(words[2]), Number(words[3]), true, Find(words[1]) ?? throw new ArgumentException()); break;
				case "drag":
					Input.mouseHeld = true;
					Input.axes["Mouse X"] = Number(words[1]);
					Input.axes["Mouse Y"] = Number(words[2]);
					Engine.Frame();
					break;
				case "wheel": Input.axes["Mouse ScrollWheel"] = Number(words[1]); Engine.Frame(); break;
				case "touch": Touches(new Vector2(Number(words[1]), Number(words[2]))); break;
				case "pinch": float d = Number(words[1]) / 2; Touches(new Vector2(-d, 0), new Vector2(d, 0)); break;
				// The frame count is the seconds divided by the frame time and rounded; "wait 1"
				// with a deltaTime of 0.02 runs 50 frames.
				case "wait": for (int i = 0; i < Math.Round(Number(words[1]) / Time.deltaTime); i++) Engine.Frame(); break;
				case "show": return Show();
				default: return "unknown command: " + line + "\n";
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			return "cannot read: " + line + "\n";
		}
		return "";
	}

	/// <summary>
	/// The invariant culture makes "0.5" read the same whatever the machine's locale.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static void Press(string key, int frames)
	{
		// Key names only: Enum.Parse would take "4" as the fifth key.
		var code = char.IsLetter(key[0]) ? Enum.Parse<KeyCode>(key, true) : throw new ArgumentException(key);
		for (int i = 0; i < frames; i++)
		{
			// A key is marked down on the first frame only and held on every frame. "hold space 3"
			// gives one down frame and three held frames.
			if (i == 0)
				Input.keysDown.Add(code);
			Input.keysHeld.Add(code);
			Engine.Frame();
		}
	}

	// x and y are from the top left; the engine's mouse position is from the bottom left.
	static void Click(float x, float y, bool down, GameObject picked)
	{
		// On a 600-pixel-high screen, y 100 becomes 500.
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		Input.mouseDown = down;
		Input.mouseHeld = true;
		Engine.Frame(picked);
	}

	// Fingers 200 pixels apart about the screen's centre, each moved by its delta this frame.
	static void Touches(params Vector2[] deltas)
	{
		// Finger i sits (i - (n - 1) / 2) * 200 pixels across from the centre. For a pinch of 40,
		// the fingers move from 200 to 240 pixels apart, and TouchSystemCamera turns that into a
		// zoom of (240 - 200) * 0.1 = 4.
		Input.touches = deltas.Select((delta, i) => new Touch
		{
			position = new Vector2(Screen.width / 2 + (i - (deltas.Length - 1) / 2f) * 200 + delta.x, Screen.height / 2 + delta.y),
			deltaPosition = delta
		}).ToArray();
		Engine.Frame();
	}

	// What the last frame drew, the texts shown, each object with its components' public fields
	// (the seagull heat among them), the render settings and the level asked for.
	public static string Show()
	{
		var text = new StringBuilder(FormattableString.Invariant($"time {Time.time:F2}\n"));
		foreach (var drawn in GUI.drawn)
			text.Append("drew " + drawn + "\n");
		foreach (var gameObject in Engine.objects)
		{
			// A text is listed only while it is enabled and its object is active, and it appears
			// just before its object's line.
			foreach (var shown in gameObject.components.OfType<GUIText>().Where(t => t.enabled && gameObject.active))
				text.Append("text \"" + shown.text + "\" offset " + shown.pixelOffset + "\n");
			text.Append(gameObject.name + (gameObject.active ? "" : " (inactive)") + "\n");
			foreach (var component in gameObject.components)
				text.Append("  " + component.GetType().Name + ": " + string.Join(", ", component.GetType().GetFields()
					.Where(f => typeof(Component).GetField(f.Name) == null && f.FieldType != typeof(Texture2D) && f.FieldType != typeof(GUISkin) && !f.FieldType.IsArray)
					.Select(f => f.Name + " " + Describe(f.GetValue(component)))) + "\n");
		}
		float blend;
		// If the skybox has no _Blend value, blend stays 0 and prints as 0.000.
		RenderSettings.skybox.floats.TryGetValue("_Blend", out blend);
		text.Append(FormattableString.Invariant($"render: fog {RenderSettings.fog}, fogColor {RenderSettings.fogColor}, fogDensity {RenderSettings.fogDensity}, skybox {RenderSettings.skybox.name}, _Blend {blend:F3}\n"));
		text.Append("level asked: " + (Application.levelAsked ?? "none") + "\n");
		return text.ToString();
	}

	static string Describe(object value)
	{
		// A reference to a component prints the name of the object it sits on.
		if (value is Component component)
			return component.gameObject.name;
		if (value is UnityEngine.Object named)
			return named.name;
		if (value is string)
			return "\"" + value + "\"";
		// Null prints as "none"; numbers and booleans use the invariant culture.
		return value == null ? "none" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
