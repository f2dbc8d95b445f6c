using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's part that the level's scene would: creates the objects with the game's
/// components, sets their fields and wires them, and runs frames on typed commands.
/// </summary>
public static class Scene
{
	public static PaymentType Payment = PaymentType.Banner;

	// The runner of the level built last.
	public static GameObject Runner;

	public static void Start(PaymentType payment)
	{
		Payment = payment;
		Host.AddLevel("Runner", Build);
		Host.Start();
	}

	static GameObject Child(string name, GameObject parent, params Type[] parts)
	{
		GameObject child = new GameObject(name, parts);
		child.transform.parent = parent.transform;
		return child;
	}

	static void StoreEntry(GameObject manager, PaymentType payment, string link)
	{
		TAppInfo info = Child("GooglePlay" + payment, manager).AddComponent<TAppInfo>();
		info.Target = TargetType.GooglePlay;
		info.Payment = payment;
		info.link = link;
	}

	public static void Build()
	{
		// The persistent template: start-up, events, build settings, prefs, store entries and ads.
		GameObject template = new GameObject("Template");
		GameObject banner = Child("Banner", template);
		banner.SetActive(false);
		TTemplateManager manager = template.AddComponent<TTemplateManager>();
		manager.LoadTime = 1f;
		manager.BannerObject = banner;
		template.AddComponent<TEventManager>();
		TAppSettings settings = template.AddComponent<TAppSettings>();
		settings.Target = TargetType.GooglePlay;
		settings.Payment = Payment;
		template.AddComponent<TPlayerSettings>();
		template.AddComponent<TAppInfoManager>();
		StoreEntry(template, PaymentType.Banner, "https://store.example.com/runner?build=banner");
		StoreEntry(template, PaymentType.Paid, "https://store.example.com/runner?build=paid");
		StoreEntry(template, PaymentType.Free, string.Empty);

		// The persistent UI: each child of Root is a screen.
		GameObject ui = new GameObject("UI");
		TGUI gui = ui.AddComponent<TGUI>();
		gui.DebugMode = true;
		gui.EventSystem = Child("EventSystem", ui);
		gui.EventSystem.SetActive(false);
		gui.Root = Child("Root", ui, typeof(RectTransform));
		Child("Loading", gui.Root);
		GameObject menu = Child("Menu", gui.Root);
		menu.AddComponent<MenuState>();
		GameObject best = Child("Best", menu);
		best.AddComponent<UnityEngine.UI.Text>();
		best.AddComponent<MenuScoresInterface>();
		Child("RateUs", menu).AddComponent<RateUsInterface>();
		Child("DisableAds", menu).AddComponent<DisableAdsInterface>();
		GameObject game = Child("GameUI", gui.Root);
		game.AddComponent<GameUIState>();
		game.AddComponent<HPInterface>().HPSprites = new[] { Child("Heart1", game), Child("Heart2", game), Child("Heart3", game) };
		Child("GameMenu", gui.Root).AddComponent<GameMenuState>();
		GameObject loose = Child("Loose", gui.Root);
		loose.AddComponent<GameMenuState>();
		gui.LooseLabel = Child("Label", loose).AddComponent<UnityEngine.UI.Text>();

		AdMobBanner ads = banner.AddComponent<AdMobBanner>();
		ads.UIRoot = (RectTransform)gui.Root.transform;
		ads.BannerSize = 50f;
		ads.AndroidBannerID = "banner-unit-1";
		ads.AndroidInterstitialID = "interstitial-unit-1";
		ads.AndroidTestDeviceID = "test-device-1";
		ads.StandardInterval = 30;
		ads.InterstitialByRequest = true;
		ads.AdPos = GoogleMobileAds.Api.AdPosition.Bottom;
		banner.AddComponent<CustomMenuBanner>();

		// Prefabs.
		GameObject track = Host.Prefab("Track");
		GameObject obstacle = Host.Prefab("Obstacle");
		obstacle.tag = "Obstacle";
		obstacle.AddComponent<Collider>().size = new Vector3(1f, 0.5f, 1f);
		GameObject bonus = Host.Prefab("Bonus");
		bonus.tag = "CollectableObject";
		bonus.AddComponent<Collider>();
		bonus.AddComponent<Renderer>();
		CollectableObject collectable = bonus.AddComponent<CollectableObject>();
		collectable.Scores = 5;
		collectable.DestroyPrefab = Host.Prefab("BonusEffect");
		bonus.AddComponent<RotatorScript>().Speed = 90f;

		// The runner.
		Runner = new GameObject("Runner");
		Animator anim = Runner.AddComponent<Animator>();
		Pusher pusher = Runner.AddComponent<Pusher>();
		pusher.StartSpeed = 10f;
		pusher.SpeedIncreace = 0.2f;
		Jumper jumper = Runner.AddComponent<Jumper>();
		jumper.Anim = anim;
		jumper.Height = 1.5f;
		jumper.Speed = 2f;
		HorizontalMover mover = Runner.AddComponent<HorizontalMover>();
		mover.Lines = 3;
		mover.CurrentLine = 1;
		mover.AlignDistance = 2.5f;
		mover.Speed = 8f;
		InputManager input = Runner.AddComponent<InputManager>();
		input.jumper = jumper;
		input.mover = mover;
		input.enabled = false;
		CollectableManager collector = Runner.AddComponent<CollectableManager>();
		CollisionDamager damager = Runner.AddComponent<CollisionDamager>();
		damager.Anim = anim;
		damager.pusher = pusher;
		damager.collector = collector;
		damager.HP = 3;
		damager.MaxHP = 3;
		damager.SafeTime = 3f;
		damager.SafeInterval = 0.25f;
		damager.AnimDeathTime = 1f;
		damager._renderer = Runner.AddComponent<Renderer>();
		damager._collider = Runner.AddComponent<Collider>();
		GeneratorManager pieces = Runner.AddComponent<GeneratorManager>();
		pieces.StoreObject = new GameObject("Track").transform;
		pieces.Prefabs = new[] { track };
		pieces.Offset = new Vector3(0f, 0f, 20f);
		pieces.SpawnDistance = 100f;
		pieces.DestroyDistance = 120f;
		ObjectGenerator rows = Runner.AddComponent<ObjectGenerator>();
		rows.enabled = false;
		rows.ObstaclePrefabs = new[] { obstacle };
		rows.BonusPrefabs = new[] { bonus };
		rows.Offset = 10f;
		rows.BonusObstacleCoeff = 0.5f;
		rows.BonusChance = 0.5f;
		rows.ObstacleChance = 0.5f;
		rows.BonusChanceChange = 0.05f;
		rows.ObstacleCnanceChange = 0.05f;
		rows.MaxBonusChance = 0.8f;
		rows.SizeX = 2.5f;
		// Generate runs once the runner is GenerateDistance past the last stretch's start, so the
		// stretch is moved 80 ahead of that start: 20 to 120 ahead of the runner.
		rows.ZOffset = -80f;
		rows.GenerateDistance = 60f;
		// Each stretch clears the rows further than this from the runner, behind it or ahead.
		rows.DestroyDistance = 150f;

		GameMechanics mechanics = new GameObject("Game").AddComponent<GameMechanics>();
		mechanics.Push = pusher;
		mechanics.ObjGenerator = rows;
		mechanics.InpManager = input;

		GameObject sound = new GameObject("Sound");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundPlayer>().Clips = new[] { new AudioClip("bonus"), new AudioClip("game_over") };
		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicPlayer>();

		Button button = new GameObject("Button3D").AddComponent<Button>();
		button.effectToPlay = Host.Prefab("ButtonEffect").transform;
		button.effectPos = new Vector3(0f, 1f, 5f);
		button.effectAngle = 30f;
	}

	/// <summary>
	/// A key name is pressed for one frame; "swipe DX DY" presses the mouse and releases it DX, DY
	/// away on the next frame; "wait SECONDS" runs frames; "Type.Method" calls that method on each
	/// active component of that type, as a button or a click would, then runs one frame.
	/// </summary>
	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words[0] == "wait" && words.Length == 2)
			Host.Run(Number(words[1]));
		else if (words[0] == "swipe" && words.Length == 3)
			Host.Swipe(Number(words[1]), Number(words[2]));
		else if (Enum.TryParse(words[0], out KeyCode key))
			Host.Press(key);
		else if (words[0].Split('.').Length == 2)
		{
			string[] call = words[0].Split('.');
			Component[] targets = Host.Components().Where(c => c.GetType().Name == call[0] && (!(c is Behaviour b) || b.enabled)).ToArray();
			if (targets.Length == 0)
				Console.WriteLine("no active " + call[0]);
			foreach (Component target in targets)
				target.GetType().GetMethod(call[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			Host.Step();
		}
		else
			Console.WriteLine("unknown command: " + line);
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The time, the active screen with its active parts, and the runner.
	/// </summary>
	public static string Status()
	{
		string screen = "-";
		Transform root = TGUI.Instance.Root.transform;
		for (int i = 0; i < root.childCount; i++)
			if (root.GetChild(i).gameObject.activeSelf)
			{
				Transform shown = root.GetChild(i);
				screen = shown.name;
				for (int j = 0; j < shown.childCount; j++)
					if (shown.GetChild(j).gameObject.activeSelf)
					{
						UnityEngine.UI.Text text = shown.GetChild(j).GetComponent<UnityEngine.UI.Text>();
						screen += " [" + (text ? text.text : shown.GetChild(j).name) + "]";
					}
			}
		CollectableManager collector = Runner.GetComponent<CollectableManager>();
		return string.Format(CultureInfo.InvariantCulture, "t={0:F2} | {1} | lane {2} at {3} HP {4} scores {5} x{6} speed {7:F2}",
			Time.time, screen, Runner.GetComponent<HorizontalMover>().CurrentLine, Runner.transform.position,
			Runner.GetComponent<CollisionDamager>().HP, collector.Scores, collector.ScoresMod, Runner.GetComponent<Pusher>().Speed);
	}
}
