// The start: does Unity's part for the GamePlay scene. It builds the scene in code, then reads one
// command a line (wait, hit, enter, exit, send, show; see README.md) and plays the player and physics.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Stores the level named by the first argument and builds the scene, then runs one input line at a
// time, split on spaces. Only "show" returns text, so the output is the show lines plus whatever
// the scripts log.
GamePlay.Load(int.Parse(args[0]));
string line;
while ((line = Console.ReadLine()) != null)
	Console.Write(GamePlay.Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)));

public static class GamePlay
{
	/// <summary>
	/// These become canvas children 11 to 17 in this order, so Map is child 12, LevelComplete 13,
	/// HUD 14, Fail 15, RateUs 16 and Instructions 17.
	/// </summary>
	static readonly string[] panels = { "Pause", "Map", "LevelComplete", "HUD", "Fail", "RateUs", "Instructions" };

	// Stores the level as the main menu would, and loads the scene.
	public static void Load(int level)
	{
		PlayerPrefs.SetInt("LevelNo", level);
		// With Build registered under this name, any later load of "GamePlay", such as a retry
		// from the scripts, rebuilds the same scene from scratch.
		Engine.scenes["GamePlay"] = Build;
		SceneManager.LoadScene("GamePlay");
	}

	/// <summary>
	/// Gives the first object with that name in creation order, or null. Names repeat (every level
	/// has a "Rider"), so a repeated name always finds the earliest one.
	/// </summary>
	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject(name);
		// The parent is set before SetActive so the flag is judged against the real hierarchy.
		// Components added later wake at once only if the object is active in the hierarchy at
		// that moment.
		o.transform.parent = parent?.transform;
		o.SetActive(active);
		return o;
	}

	// A full bar two levels below its owner.
	static GameObject Bar(GameObject owner)
	{
		// For owner "Car" this makes CarBarHolder under Car and CarBar under that, and CarBar
		// carries the Image whose fill shows the bar.
		var bar = Make(owner.name + "Bar", Make(owner.name + "BarHolder", owner));
		bar.AddComponent<Image>();
		return bar;
	}

	static void Build()
	{
		var canvas = Make("Canvas");
		// Children 0 to 10 are named Panel0 to Panel10 and 11 to 17 take the names above. Only 14
		// (HUD) and 17 (Instructions) start active.
		for (int i = 0; i < 18; i++)
			Make(i < 11 ? "Panel" + i : panels[i - 11], canvas, i == 14 || i == 17);
		// Indexes canvas children by creation order, so the numbers match the loop above.
		GameObject Panel(int i) => canvas.transform.GetChild(i).gameObject;
		Panel(12).AddComponent<MapCanvasController>();
		Panel(13).AddComponent<AdsOnEnbale>();
		Make("Health", Panel(14)).AddComponent<Image>();
		Make("Time", Panel(14)).AddComponent<Image>();
		var box = Make("FailBox", Panel(15));
		for (int i = 0; i < 3; i++) Make("FailLine" + i, box);
		// Only the third line, FailLine2, gets a Text, which is where the fail reason is read
		// from.
		box.transform.GetChild(2).gameObject.AddComponent<Text>();
		for (int i = 1; i <= 6; i++) Make("Instruction" + i, Panel(17), false);

		var levels = Make("Levels");
		// Level1 to Level6 start inactive, and each has a single child Rider tagged Player; "hit"
		// relies on the rider being child 0.
		for (int i = 1; i <= 6; i++)
		{
			var rider = Make("Rider", Make("Level" + i, levels, false));
			rider.tag = "Player";
			rider.AddComponent<Collider>();
		}
		// The controller's object is active, so its Awake and OnEnable run inside AddComponent,
		// before the fields below are set. Start runs only on the first frame, after they are all
		// assigned.
		var gc = Make("GameController").AddComponent<GameController>();
		gc._canvas = canvas.AddComponent<Canvas>();
		gc.Levels = levels;
		gc.MainCamera = Make("MainCamera").AddComponent<BikeCamera>();
		gc.loading = Make("Loading", null, false);
		Make("ZAds").AddComponent<ZAds>();

		var car = Make("Car");
		var chase = car.AddComponent<CarCollisionDetection>();
		chase.CarDamage = 3;
		chase.gamecontroller = gc;
		chase.bar = Bar(car);
		car.AddComponent<SWS.splineMove>();

		var deathCamera = Make("DeathCamera", null, false);
		deathCamera.AddComponent<UnityStandardAssets.Utility.SmoothFollow>();
		var prisoner = Make("Prisoner");
		var death = prisoner.AddComponent<DeathByChaise>();
		prisoner.AddComponent<Animator>();
		prisoner.AddComponent<SWS.splineMove>();
		death.prisoner = prisoner;
		death.gamecontroller = gc;
		death.bar = Bar(prisoner);
		death.blood = Make("PrisonerBlood", null, false);
		death.camera = deathCamera;

		foreach (var tag in new[] { "enemy", "enemy1" })
		{
			var enemy = Make(tag);
			enemy.tag = tag;
			var shot = enemy.AddComponent<DeathByShoot>();
			enemy.AddComponent<Animator>();
			enemy.AddComponent<BoxCollider>();
			enemy.AddComponent<SWS.splineMove>();
			shot.gamecontroller = gc;
			shot.bar = Bar(enemy);
			shot.blood = Make(tag + "Blood", null, false);
			shot.camera = deathCamera;
			// Makes Part1 to Part4, then the Aim child fifth (index 4), named for example
			// "enemyAim".
			for (int i = 1; i < 6; i++) Make(i == 5 ? tag + "Aim" : tag + "Part" + i, enemy);
		}

		var shooter = Make("Shooter");
		var aim = shooter.AddComponent<SetShootTarget>();
		aim.Ik = shooter.AddComponent<IKControl>();
		aim.Ik.rightHandObj = Make("HandRest", shooter).transform;
		aim.RCE = shooter.AddComponent<RayCastEffect>();
		aim.Shooter = Make("Gun", shooter);
		Make("IdleGun", aim.Shooter);
		Make("FiringGun", aim.Shooter, false).AddComponent<Fire>().bullet = Make("Bullet");

		var hint = Make("Hint");
		hint.AddComponent<ForHint>().text = Make("HintText", hint, false);
		Make("Spinner").AddComponent<Rotate>();
		var log = Make("LogViewer");
		log.AddComponent<Reporter>();
		log.AddComponent<ReporterGUI>();
		Make("Ads").AddComponent<AdmobRewardedIntertstitial>();
		Make("Audio").AddComponent<Z.ZAudioManager>();
	}

	// Does what the player and the physics would; "show" returns its line.
	public static string Command(string[] a)
	{
		// An empty line gives null, which matches no case and returns "", as does any unknown
		// command. A known command without its arguments throws.
		switch (a.FirstOrDefault())
		{
			case "wait":
				Engine.Run(float.Parse(a[1]));
				break;
			case "hit":
				// The current level is LevelNo − 1 among the Levels children, so for level 3 the
				// collision carries Level3's Rider.
				var level = Find("Levels").transform.GetChild(PlayerPrefs.GetInt("LevelNo") - 1);
				Find(a[1]).SendMessage("OnCollisionEnter", new Collision { transform = level.GetChild(0) });
				break;
			case "enter":
			case "exit":
				// For "enter Shooter enemy", Shooter's behaviours get OnTriggerEnter with enemy's
				// BoxCollider, which GetComponent<Collider> finds as a subclass.
				Find(a[1]).SendMessage(a[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find(a[2]).GetComponent<Collider>());
				break;
			case "send":
				// A number, or else the name of a sound clip.
				Find(a[1]).SendMessage(a[2], a.Length < 4 ? null : float.TryParse(a[3], out var f) ? f : new AudioClip { name = a[3] });
				break;
			case "show":
				return Show(a[1]) + "\n";
		}
		return "";
	}

	public static string Show(string name)
	{
		var all = Engine.objects.Where(o => o.name == name).ToList();
		if (all.Count == 0) return name + ": 0";
		var o = all[0];
		var s = $"{name}: {all.Count} active={o.activeSelf} position={o.transform.position} y={o.transform.eulerAngles.y:F1}";
		// Skip(1) leaves out the Transform, which is always the first component.
		foreach (var c in o.components.Skip(1))
		{
			s += " | " + c.GetType().Name;
			// Walks from the component's own type up to, but not including, Component. It lists
			// the public instance fields and properties declared at each level, so Behaviour's
			// enabled appears but Component's gameObject does not.
			for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var m in t.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (m is FieldInfo || m is PropertyInfo)
						s += $" {m.Name}={Text(m is FieldInfo fi ? fi.GetValue(c) : ((PropertyInfo)m).GetValue(c))}";
		}
		return s;
	}

	/// <summary>
	/// Components and engine objects print as their object's name, collections as comma-joined
	/// items, and anything else with ToString. Null prints as "".
	/// </summary>
	static string Text(object v) => v is Component c ? c.gameObject.name : v is UnityEngine.Object u ? u.name
		: v is IEnumerable e && !(v is string) ? string.Join(",", e.Cast<object>()) : v + "";
}
