/*
 * Builds a level's HUD camera, buttons, trucks and cameras as GameObjects, then plays the engine's
 * part: it sends Awake, Start and Update to the enabled scripts of active objects. Typed commands
 * become either input for a single frame or direct calls on the HudCameraScript. Each button
 * stands at its own x position with a collider, so a touch or click at that position is found by
 * the physics raycast. After each command, State prints a snapshot of the HUD, the current truck,
 * objectives, sprites, hidden objects and sounds, and clears the sound log it has read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The host's part, as the engine would do it: a level's objects as its scene holds them, the frames, and typed commands.
public class Scene {
	public HudCameraScript hud;
	/// <summary>
	/// Buttons by command name, so touch and click can look up each one's position.
	/// </summary>
	Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
	/// <summary>
	/// Objects whose own active flag State reports under hidden; reach adds its checkpoints here.
	/// </summary>
	List<GameObject> watched = new List<GameObject>();

	public Scene(int level, int truck, string levelName = null) {
		// The object registry and the preferences are static, so each new Scene clears them first;
		// otherwise objects of an earlier scene would still receive Call messages and Find
		// lookups.
		GameObject.all.Clear();
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("Truck", truck);
		Application.loadedLevelName = levelName ?? "Level_" + level;
		Application.requestedLevel = null;
		AdMob.stopped = false;
		Time.time = 0;
		// Sixty frames per second of simulated time: after 60 frames Time.time is about 1.
		Time.deltaTime = 1 / 60f;

		GameObject camera = new GameObject("HudCamera");
		hud = camera.AddComponent<HudCameraScript>();
		hud.HudCamera = camera.AddComponent<Camera>();
		hud.tObjectives = camera.AddComponent<TargetObjectives>();

		GameObject h = hud.hudObj = new GameObject("hudObj");
		// Buttons get x positions 1 to 9 at y 0, all distinct, since the raycast matches a touch
		// or click against x and y alone.
		hud.raceButton = Button("race", 1, h, "Race");
		hud.breakButton = Button("break", 2, h, "Break");
		hud.nitroButton = Button("nitro", 3, h, "nos1");
		hud.gearButton = Button("gear", 4, h, "Gear1");
		hud.pauseButton = Button("pause", 5, h, null);
		hud.lightButton = Button("light", 6, h, "gameplay_image_headlights_1");
		GameObject lifeAndTime = Child("life and time", h);
		hud.timeBar = Child("timeBar", lifeAndTime);
		hud.lifesNumber = Child("lifesNumber", lifeAndTime);
		hud.lifesNumber.AddComponent<TextMesh>();
		hud.progressBar = Child("progressBar", h);
		hud.progressBar.AddComponent<Animation>();
		hud.progressBar.AddComponent<AnimationEventsScript>();
		hud.objectiveDialog = Child("objectiveDialog", h);
		hud.objectiveDialog.AddComponent<SpriteRenderer>().sprite = Load("2D/Dialogs/objective");
		hud.objectiveText = Child("objectiveText", hud.objectiveDialog);
		hud.objectiveText.AddComponent<TextMesh>();
		hud.objectiveCheck = Child("objectiveCheck", h);
		hud.levelStrip = Child("levelStrip", h);
		hud.levelStrip.AddComponent<SpriteRenderer>();
		hud.levelStrip.transform.position = new Vector3(8, 0, 0);
		hud.checkListDialog = Child("checkListDialog", h);
		hud.checkListDialog.transform.position = new Vector3(0, -5, 0);
		hud.insideView = Child("insideView", h);
		hud.outsideView = Child("outsideView", h);

		hud.pauseMenu = new GameObject("pauseMenu");
		hud.pauseMainMenuButton = Button("menu", 7, hud.pauseMenu, null);
		hud.pauseRestartButton = Button("restart", 8, hud.pauseMenu, null);
		hud.pauseResumeButton = Button("resume", 9, hud.pauseMenu, null);

		hud.Truck1 = Truck(1);
		hud.Truck2 = Truck(2);
		hud.Truck3 = Truck(3);
		hud.Truck4 = Truck(4);
		hud.Truck5 = Truck(5);
		hud.OutSideCamera = new GameObject("OutSideCamera");
		hud.OutSideCamera.AddComponent<SmoothFollowCSharp>();
		hud.mapCamera = new GameObject("mapCamera");
		// Every public AudioClip field gets a clip named after the field, so the sounds line shows
		// which field was played.
		foreach(FieldInfo f in typeof(HudCameraScript).GetFields())
			if(f.FieldType == typeof(AudioClip)) f.SetValue(hud, new AudioClip { name = f.Name });

		watched.AddRange(new[] { h, hud.pauseMenu, lifeAndTime, hud.progressBar, hud.objectiveCheck, hud.insideView, hud.outsideView,
			hud.Truck1, hud.Truck2, hud.Truck3, hud.Truck4, hud.Truck5, hud.OutSideCamera });
		// These start inactive, so their scripts, and those of their children, get no Awake, Start
		// or Update until something activates them.
		foreach(GameObject hidden in new[] { hud.progressBar, hud.objectiveCheck, hud.outsideView, hud.pauseMenu, hud.OutSideCamera })
			hidden.SetActive(false);
		// Awake reaches every active script before Start reaches any.
		Call("Awake");
		Call("Start");
	}

	static Sprite Load(string path) { return (Sprite)Resources.Load(path, typeof(Sprite)); }

	static GameObject Child(string name, GameObject parent) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Registers the button under its name, places it at (x, 0, 0) and gives it a collider for the
	/// raycast; a null sprite name or a missing resource file leaves the renderer's sprite null.
	/// </summary>
	GameObject Button(string name, float x, GameObject parent, string sprite) {
		GameObject button = buttons[name] = Child(name, parent);
		button.transform.position = new Vector3(x, 0, 0);
		button.AddComponent<Collider>();
		button.AddComponent<SpriteRenderer>().sprite = sprite == null ? null : Load("2D/GamePlay/" + sprite);
		return button;
	}

	/// <summary>
	/// A truck with a Head Lights child, vehicle scripts, a rigidbody and audio, left inactive so
	/// its scripts get no messages until it is activated.
	/// </summary>
	static GameObject Truck(int number) {
		GameObject truck = new GameObject("Truck" + number);
		Child("Head Lights", truck);
		truck.AddComponent<VehicleControl>();
		truck.AddComponent<VehicleGUI>();
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<AudioSource>();
		truck.SetActive(false);
		return truck;
	}

	// The engine's call of a message on each enabled script of each active object.
	public static void Call(string method) {
		// The list of scripts is taken once, before any call, so an object activated by one of
		// these calls is not reached in this pass; non-public methods count, and disabled scripts
		// are skipped.
		foreach(MonoBehaviour b in MonoBehaviour.FindObjectsOfType<MonoBehaviour>()) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(b.enabled && m != null) m.Invoke(b, null);
		}
	}

	public void Frame() {
		Time.time += Time.deltaTime;
		Call("Update");
		// Input lasts exactly one frame: touches and the mouse release are cleared after Update
		// has seen them.
		Input.touches = new Touch[0];
		Input.mouseButtonUp = false;
	}

	public string Run(string line) {
		// Words are split on single spaces, so two spaces in a row give an empty word: "frames  5"
		// has an empty second word and is reported as unknown.
		string[] w = line.Trim().Split(' ');
		string arg = w.Length > 1 ? w[1] : "";
		// Only public instance methods declared on HudCameraScript itself can be found; the call
		// command also requires that the method take no parameters.
		MethodInfo method = typeof(HudCameraScript).GetMethod(arg, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		int n;
		// frames N stops early once a level load is requested, so no frame runs after the scene is
		// left.
		if(w[0] == "frames" && int.TryParse(arg, out n))
			for(int i = 0; i < n && Application.requestedLevel == null; i++) Frame();
		else if(w[0] == "touch" && buttons.ContainsKey(arg) && w.Length > 2 && (w[2] == "began" || w[2] == "ended")) {
			Vector3 at = buttons[arg].transform.position;
			// One touch at the button's position, in the began or ended phase, for a single frame.
			Input.touches = new[] { new Touch { position = new Vector2(at.x, at.y), phase = w[2] == "began" ? TouchPhase.Began : TouchPhase.Ended } };
			Frame();
		}
		else if(w[0] == "click" && buttons.ContainsKey(arg)) {
			Input.mousePosition = buttons[arg].transform.position;
			Input.mouseButtonUp = true;
			Frame();
		}
		else if(w[0] == "call" && method != null && method.GetParameters().Length == 0)
			method.Invoke(hud, null);
		else if(w[0] == "reach" && arg != "") {
			GameObject checkpoint = new GameObject(arg);
			// The checkpoint's tag is the typed name; being watched, it appears under hidden once
			// it is deactivated.
			checkpoint.tag = arg;
			watched.Add(checkpoint);
			hud.showProgressBar(checkpoint);
		}
		else if(w[0] == "progress-done") {
			// the ShowProgress clip's animation event, at its end
			if(hud.progressBar.animation.isPlaying) hud.progressBar.SendMessage("progressBarFinished");
		}
		else if(w[0] == "crash") {
			// Marks the current vehicle as having collided, then runs one frame.
			hud.vControl.collideDone = true;
			Frame();
		}
		else
			return "unknown command or method: " + line;
		return State();
	}

	/// <summary>
	/// Requires a SpriteRenderer on the object; a missing sprite prints as null.
	/// </summary>
	static string Name(GameObject o) {
		Sprite sprite = o.GetComponent<SpriteRenderer>().sprite;
		return sprite ? sprite.name : "null";
	}

	public string State() {
		HudCameraScript h = hud;
		VehicleControl v = h.vControl;
		// hud.Truck and hud.vControl are never set by this class, so they must have been set by
		// the scripts before State runs.
		AudioSource[] sources = h.Truck.GetComponents<AudioSource>();
		string s = string.Format("time {0:0.00} bar {1:0.000} lives{2} earning {3} ads stopped {4}\n", h.mytime, h.timeBar.transform.localScale.x, h.lifesNumber.GetComponent<TextMesh>().text, h.earning, AdMob.stopped)
			+ string.Format("direction {0} speed {1} brake {2} nitro {3} pitch {4:0.00}\n", h.direction, v.hudSpeed, v.hudBrake, v.hudNitro, h.Truck.audio.pitch)
			+ string.Format("paused {0} kinematic {1} follow camera {2} vehicle GUI {3} inside camera {4} lights {5} progress playing {6} game over {7} {8}\n", h.isPause, h.Truck.rigidbody.isKinematic,
				h.OutSideCamera.GetComponent<SmoothFollowCSharp>().enabled, h.Truck.GetComponent<VehicleGUI>().enabled, h.insideCamera, h.SelectedTruckLights.activeSelf ? "on" : "off", h.progressBar.animation.isPlaying, h.gameOver, PlayerPrefs.GetString("GameOver"))
			+ string.Format("objectives: start {0} gas {1} repair {2} sleep {3} end {4} target {5}\n", h.startPosition, h.gasStation, h.repairShop, h.sleepStation, h.endPosition, h.tObjectives.isTargetAchieved)
			+ "sprites: " + string.Join(" ", new[] { "race", "break", "nitro", "gear", "light" }.Select(b => b + " " + Name(buttons[b])))
			+ string.Format(" | dialog {0} \"{1}\" y {2:0.00} | strip {3} x {4:0.00} | checklist y {5:0.00}\n", Name(h.objectiveDialog), h.objectiveText.GetComponent<TextMesh>().text,
				h.objectiveDialog.transform.position.y, Name(h.levelStrip), h.levelStrip.transform.position.x, h.checkListDialog.transform.position.y)
			+ "hidden: " + string.Join(" ", watched.Where(o => !o.activeSelf).Select(o => o.name)) + (h.HudCamera.enabled ? "" : " HudCamera") + "\n"
			+ "sounds: " + string.Join(" ", sources.SelectMany(a => a.played));
		// Clearing here makes each report show only the sounds played since the previous report.
		foreach(AudioSource a in sources) a.played.Clear();
		// Once a level is requested, the report adds the saved Earning, Time and GameOver
		// preferences, and Program stops reading commands.
		if(Application.requestedLevel != null)
			s += string.Format("\nscene {0}: Earning {1} Time {2} GameOver {3}", Application.requestedLevel, PlayerPrefs.GetInt("Earning"), PlayerPrefs.GetInt("Time"), PlayerPrefs.GetString("GameOver"));
		return s;
	}
}
