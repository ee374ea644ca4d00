// The host's part of a Unity scene: it builds each scene the game loads from the game's real
// classes and fills their Inspector fields, as a scene file would. Scene data only, no logic.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each Build puts a scene's objects under one fresh root and wires the scripts' empty fields by
/// name. It then places the tweened panels before the root is shown.
/// </summary>
public static class Scenes
{
	/// <summary>Array lengths of the Inspector arrays, by field name.</summary>
	static Dictionary<string, int> lengths = new Dictionary<string, int> {
		{"energyBars", 5}, {"healthBars", 5}, {"GunsModelArray", 25}, {"DownSprites", 3}, {"DownSpritesUpgrade", 4},
		{"DownSpritesRifle", 9}, {"DownSpritesSniper", 8}, {"DownSpritesSpecial", 8}, {"GunNames", 25},
		{"GunLevelPrice", 25}, {"upgradeButtons", 4}, {"inAppPrices", 7}, {"stars", 3}, {"levels", 12},
		{"fillers", 4}, {"highlights", 4}};
	/// <summary>Inspector fields the scenes leave empty.</summary>
	static string[] unset = {"LevelScript", "tutorialAction", "currentState", "lockedState", "positions"};
	/// <summary>
	/// For each of these names, Menu builds a value text with a Plus child, plus a row holding a
	/// text named with a trailing 1 and a cash icon.
	/// </summary>
	static string[] statTexts = {"DamageText", "StabilityText", "ZoomText", "ClipSize"};

	/// <summary>
	/// This is the parent of every object that Object makes without an explicit parent, and it is
	/// replaced on each Build.
	/// </summary>
	static GameObject root;

	public static void Build(string name)
	{
		root = new GameObject(name);
		// The root stays inactive while objects are added and wired and turns active only at the
		// end. The scripts below it therefore become active with their fields already filled.
		root.SetActive(false);
		// Every scene, known or not, gets the tagged UpsightManager. An unknown name logs an error
		// and keeps only that object.
		Add<UpsightAdmanager>("UpsightManager").gameObject.tag = "UpsightManager";
		if(name == "Menu 1")
			Menu();
		else if(name == "LoadingScene")
			Add<SwitchScreenScript>("Loading");
		else if(name.StartsWith("ShipLevel"))
			Hunt();
		else if(name.StartsWith("EP") && name.Contains("LVL"))
			TrainLevel();
		else
			Debug.LogError("No scene named " + name);
		// A copy of the list is walked because wiring creates objects for names it cannot find,
		// and those objects are added to Host.objects.
		foreach(GameObject go in Host.objects.ToList())
			Wire(go);
		foreach(GameObject go in Host.objects)
			if(go.GetComponent<AnimateTweenUsingPositionArray>() != null)
				Place(go.GetComponent<AnimateTweenUsingPositionArray>());
		root.SetActive(true);
	}

	static void Menu()
	{
		MainMenu menu = Add<MainMenu>("MainMenu");
		NewStoreScript store = Add<NewStoreScript>("Store");
		// These links are set by hand before wiring, and WireFields skips fields that are already
		// set, so the two stay linked to each other.
		store.MenuScript = menu;
		menu.StorePrefab = store.gameObject;
		GameObject iap = Object("IAPScreen");
		iap.AddComponent<AnimateTweenUsingPositionArray>();
		iap.AddComponent<IAPScreenManager>();
		InAppScreenHandler handler = iap.AddComponent<InAppScreenHandler>();
		handler.CashPanel = Object("CashPacks", iap);
		handler.CoinsPanel = Object("CoinPacks", iap);
		GameObject tutorialFlow3 = Object("tutorialFlow3");
		Object("Message1", tutorialFlow3);
		Object("Message2", tutorialFlow3);
		Object("Leaderboard").AddComponent<LeaderboardViewHandler>();
		Add<PromoScreenScript>("PromoScreen");
		Object("BG").AddComponent<AudioSource>();
		Object("storeCamera").AddComponent<AnimateTweenUsingPositionArray>();
		Object("LevelSelectScreen").AddComponent<LevelSelection>();
		foreach(string text in statTexts)
		{
			TextMesh value = Object(text).AddComponent<TextMesh>();
			Object(text + "Plus", value.gameObject).AddComponent<TextMesh>();
			GameObject row = Object(text + "Row");
			Object(text + "1", row).AddComponent<TextMesh>();
			Object("CashIcon", row).AddComponent<tk2dSprite>();
			foreach(GameObject o in new[] { value.gameObject, Find(text + "1") })
				o.AddComponent<ScaleAnimation>().enabled = false;
		}
		LevelButtonsInitializer episodes = Add<LevelButtonsInitializer>("Episodes");
		for(int i = 1; i <= 4; i++)
		{
			// Episode buttons are named 1 to 4 and cost (i - 1) * 2000 cash to unlock: 0, 2000,
			// 4000 and 6000.
			GameObject button = Object(i.ToString(), episodes.gameObject);
			LevelButtonController c = button.AddComponent<LevelButtonController>();
			c.Episode = i;
			c.unlockCash = (i - 1) * 2000;
			Object("SerialCurrent", button);
			Object("SerialNew", button);
		}
		// Wiring runs here already so that the objects made for array fields, named by field plus
		// index as in levels0, exist for the loops below. The later pass in Build fills only what
		// is still null.
		foreach(GameObject go in Host.objects.ToList())
			Wire(go);
		Find("LevelSelectScreen").SetActive(false);
		foreach(GameObject o in Host.objects.Where(o => o.name.StartsWith("levels")).ToList())
		{
			o.AddComponent<Collider>();
			o.AddComponent<tk2dSprite>();
			Object("Number", o).AddComponent<TextMesh>();
		}
		// Each of the five wired energy bars gets a hidden Spark child.
		foreach(GameObject bar in menu.energyBars)
			Object("Spark", bar).SetActive(false);
	}

	static void Hunt()
	{
		Add<Hud>("Hud");
		// LevelWinFail starts inactive, and Program.EndHunt turns it on to show the result.
		Add<LevelWinFail>("LevelWinFail").gameObject.SetActive(false);
	}

	/// <summary>Two junctions to tap at (100, 100) and (200, 100); the first has a tutorial step.</summary>
	static void TrainLevel()
	{
		GameObject camera = Object("Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		Add<InputController>("InputController");
		Add<Hud>("Hud");
		Add<SoundManager>("SoundManager");
		Add<Signal>("Signal").gameObject.AddComponent<AudioSource>();
		Add<Engine>("Engine").gameObject.AddComponent<AudioSource>();
		Add<LevelCompleteFailScript>("LevelEnd");
		for(int i = 1; i <= 2; i++)
		{
			Junction junction = Add<Junction>("Junction" + i);
			junction.gameObject.tag = "Junction";
			junction.gameObject.AddComponent<AudioSource>();
			junction.transform.localPosition = new Vector3(100 * i, 100, 0);
			// Each junction's tap area is a collider child scaled 50 by 50.
			Object("Collider", junction.gameObject).AddComponent<Collider>().transform.localScale = new Vector3(50, 50, 1);
		}
		ActionScript step = Add<ActionScript>("TutorialStep");
		step.hint = Object("TutorialHint");
		// Because tutorialAction is in unset, wiring never fills it, so only Junction1 has a step.
		Find("Junction1").GetComponent<Junction>().tutorialAction = step;
		foreach(GameObject go in Host.objects.ToList())
			Wire(go);
		// Wiring gave stars the three objects set by lengths, and they get their audio here.
		foreach(GameObject star in Find("LevelEnd").GetComponent<LevelCompleteFailScript>().stars)
			star.AddComponent<AudioSource>();
	}

	static T Add<T>(string name) where T : Component, new()
	{
		return Object(name).AddComponent<T>();
	}

	static GameObject Object(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = (parent ?? root).transform;
		return go;
	}

	static GameObject Find(string name)
	{
		// Returns the first match in Host.objects, or null, so a later object with the same name
		// cannot be reached by name.
		return Host.objects.FirstOrDefault(o => o.name == name);
	}

	/// <summary>Fills each empty public field of the object's scripts with the scene object of that name.</summary>
	static void Wire(GameObject go)
	{
		foreach(MonoBehaviour c in go.GetComponents<MonoBehaviour>())
			WireFields(c);
	}

	static void WireFields(object owner)
	{
		// Only public instance fields count. Fields already set, names in unset, strings and value
		// types are all left as they are.
		foreach(FieldInfo f in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if(f.GetValue(owner) != null || unset.Contains(f.Name) || f.FieldType == typeof(string))
				continue;
			Type type = f.FieldType;
			if(type.IsArray)
			{
				int length;
				// An array field missing from lengths gets length 0, so it becomes an empty array
				// rather than null.
				lengths.TryGetValue(f.Name, out length);
				Array array = Array.CreateInstance(type.GetElementType(), length);
				for(int i = 0; i < length; i++)
					array.SetValue(Make(type.GetElementType(), f.Name + i), i);
				f.SetValue(owner, array);
			}
			else if(type.IsClass)
			{
				f.SetValue(owner, Make(type, f.Name));
			}
		}
	}

	static object Make(Type type, string name)
	{
		// A plain class is made with its parameterless constructor and then wired the same way,
		// field by field.
		if(!typeof(UnityEngine.Object).IsAssignableFrom(type))
		{
			object plain = Activator.CreateInstance(type);
			WireFields(plain);
			return plain;
		}
		// Any MainMenu field gets the scene's existing MainMenu, and First throws in a scene
		// without one.
		if(type == typeof(MainMenu))
			return Host.objects.Select(o => o.GetComponent<MainMenu>()).First(m => m != null);
		// Objects are reused by name, so two fields with the same name point at one object.
		GameObject go = Find(name);
		bool created = go == null;
		if(created)
			go = Object(name);
		if(type == typeof(GameObject))
			return go;
		// An existing component of the type is reused. Otherwise a new one is added through
		// AddComponent<T> and wired in turn.
		Component c = go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
		if(c == null)
		{
			c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
			WireFields(c);
		}
		// Only a TextMesh on an object made here starts at 0; one on a scene-built object keeps
		// its text.
		if(c is TextMesh && created)
			((TextMesh)c).text = "0";
		return c;
	}

	/// <summary>A panel's position 0 is on screen; it starts off screen at position 1.</summary>
	static void Place(AnimateTweenUsingPositionArray panel)
	{
		// Panels whose positions are already set are left alone. Since positions is in unset,
		// wiring never sets it.
		if(panel.positions != null)
			return;
		// Position i lies at y = 1000 * i, so position 0 is at the origin and the panel starts
		// 1000 units up at position 1.
		panel.positions = Enumerable.Range(0, 5).Select(i => new Vector3(0, 1000 * i, 0)).ToArray();
		panel.transform.localPosition = panel.positions[1];
		panel.currentPosition = 1;
	}
}
