// Plays the engine's part: loads the Menu and Level scenes by creating their objects and wiring each
// script's public fields as the inspector does, calls Start and Update, passes button clicks, triggers and
// game time, and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host {
	/// <summary>One frame, in seconds.</summary>
	public const float Frame = 0.02f;
	public string sceneName;
	/// <summary>The scene's controller, whose public methods the buttons call.</summary>
	public MonoBehaviour controller;
	public readonly List<GameObject> objects = new List<GameObject>();

	/// <summary>Starts as the game does on a new device: nothing saved, time running, the Menu scene.</summary>
	public Host() {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Load("Menu");
	}

	public GameObject Find(string name) { return objects.Find(o => o.name == name); }

	public void Load(string name) {
		MonoBehaviour.CancelAllInvokes();
		objects.Clear();
		sceneName = name;
		controller = name == "Menu" ? Menu() : Level();
		foreach (GameObject o in objects.ToArray()) o.SendMessage("Start");
		Show();
	}

	MonoBehaviour Menu() {
		var menu = Add("MenuManager").AddComponent<MenuManager>();
		menu.gameObject.AddComponent<AudioSource>();
		Wire(menu);
		menu.aktif = new Color(0, 1, 0);
		menu.pasif = new Color(0.5f, 0.5f, 0.5f);
		menu.moto1fiyat = 500;
		menu.moto2fiyat = 1000;
		menu.moto3fiyat = 1500;
		menu.moto4fiyat = 2000;
		menu.moto1name = "Kartal";
		menu.moto2name = "Simsek";
		menu.moto3name = "Firtina";
		menu.moto4name = "Yildirim";
		menu.moto5name = "Kaplan";
		for (int i = 0; i < 5; i++) {
			menu.motorlarsecimCanvas[i].transform.parent = menu.motoselect.transform;
			menu.motoaktif[i].transform.parent = menu.motorlarsecimCanvas[i].transform;
			menu.motopasif[i].transform.parent = menu.motorlarsecimCanvas[i].transform;
		}
		foreach (GameObject level in menu.leveller) {
			level.transform.parent = menu.levelsecim.transform;
			level.AddComponent<Button>();
			level.AddComponent<Image>();
			Add(level.name + ".Text", level).AddComponent<Text>();
		}
		return menu;
	}

	MonoBehaviour Level() {
		var race = Add("oyunkontrol").AddComponent<oyunkontrol>();
		Wire(race);
		race.yesil = new Color(0, 1, 0);
		race.kirmizi = new Color(1, 0, 0);
		Parent(race.gorevmenusu, race.gorevtext);
		Parent(race.final, race.postext, race.paratext);
		Parent(race.missionfinal, race.postext2, race.paratext2, race.gorevtext2, race.missiontext);
		var rider = Add("rider").AddComponent<rbkitle>();
		Wire(rider);
		// The first target is 3 units ahead of the rider, the others 10 apart further on.
		int n = 0;
		foreach (FieldInfo f in typeof(rbkitle).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			((Transform)f.GetValue(rider)).position = new Vector3(0, 0, n++ == 0 ? 3 : 10 * n);
		Add("NickGenerator").AddComponent<NickGenerator>();
		var grid = Add("TerrainNeighbors");
		grid.AddComponent<TerrainNeighbors>();
		for (int i = 0; i < 9; i++)
			Add("T" + i, grid).AddComponent<Terrain>().terrainData = new TerrainData { size = new Vector3(500, 100, 500) };
		return race;
	}

	GameObject Add(string name, GameObject parent = null) {
		var o = new GameObject(name);
		o.transform.parent = parent?.transform;
		objects.Add(o);
		return o;
	}

	static void Parent(GameObject parent, params Text[] children) {
		foreach (Text child in children) child.transform.parent = parent.transform;
	}

	// As the inspector does: each public field that takes an object gets a new one named after the field,
	// arrays five of them (eleven level buttons).
	void Wire(MonoBehaviour script) {
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type type = f.FieldType.GetElementType();
			if (type != null) {
				var array = Array.CreateInstance(type, f.Name == "leveller" ? 11 : 5);
				for (int i = 0; i < array.Length; i++) array.SetValue(New(type, f.Name + i), i);
				f.SetValue(script, array);
			} else if (New(f.FieldType, f.Name) is object value) {
				f.SetValue(script, value);
			}
		}
	}

	object New(Type type, string name) {
		if (type == typeof(GameObject)) return Add(name);
		// Checkpoint targets are markers a player does not see, so they stay out of the scene's list.
		if (type == typeof(Transform)) return new GameObject(name).transform;
		if (typeof(Component).IsAssignableFrom(type)) return Add(name).AddComponent(type);
		if (!typeof(UnityEngine.Object).IsAssignableFrom(type)) return null;
		var asset = (UnityEngine.Object)Activator.CreateInstance(type);
		asset.name = name;
		return asset;
	}

	/// <summary>Runs one command: a button's method with its int, wait S, trigger NAME or place N.</summary>
	public void Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string arg = words.Length > 1 ? words[1] : null;
		if (words[0] == "wait") Wait(float.Parse(arg, CultureInfo.InvariantCulture));
		else if (words[0] == "trigger") Find("rider")?.SendMessage("OnTriggerEnter", new GameObject(arg).AddComponent<Collider>());
		else if (words[0] == "place" && controller is oyunkontrol race) race.posScript.currentRacePosition = int.Parse(arg);
		else Click(words[0], arg);
		string next = SceneManager.pendingScene;
		SceneManager.pendingScene = null;
		if (next != null) Load(next);
		else Show();
	}

	void Click(string name, string arg) {
		MethodInfo method = controller.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		if (method == null) {
			Console.WriteLine("unknown command: " + name);
			return;
		}
		try {
			method.Invoke(controller, method.GetParameters().Length == 0 ? null : new object[] { int.Parse(arg) });
		} catch (TargetInvocationException e) {
			// Unity logs an exception in a click handler and goes on.
			Console.WriteLine("exception: " + e.InnerException.Message);
		}
	}

	/// <summary>Game time passes in frames: game time and Invokes first, then Update on each behaviour.</summary>
	public void Wait(float seconds) {
		for (int i = 0; i < Math.Round(seconds / Frame); i++) {
			Time.Step(Frame);
			foreach (GameObject o in objects.ToArray()) o.SendMessage("Update");
		}
	}

	public static bool Active(GameObject o) {
		for (Transform t = o.transform; t != null; t = t.parent)
			if (!t.gameObject.activeSelf) return false;
		return true;
	}

	public void Show() {
		var seen = new List<string>();
		foreach (GameObject o in objects.Where(Active)) {
			string s = o.name;
			if (o.GetComponent<Text>() is Text text) s += "=\"" + text.text + "\"" + (text.color.a > 0 ? Hex(text.color) : "");
			if (o.GetComponent<Image>() is Image image) s += "[" + (image.sprite?.name ?? Hex(image.color)) + "]";
			if ((o.GetComponent<Button>() ?? (Behaviour)o.GetComponent<Camera>())?.enabled == false) s += "(off)";
			if (o.transform.facing != null) s += ">" + o.transform.facing.gameObject.name;
			if (o.GetComponent<Terrain>() is Terrain t)
				s += "(" + t.basemapDistance + ":" + string.Join(",", new[] { t.leftNeighbor, t.topNeighbor, t.rightNeighbor, t.bottomNeighbor }.Select(n => n?.gameObject.name ?? "-")) + ")";
			seen.Add(s);
		}
		Console.WriteLine("[" + sceneName + "] " + string.Join(" ", seen));
		Console.WriteLine("  volume=" + AudioListener.volume + " prefs: " + string.Join(" ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
	}

	static string Hex(Color c) { return "#" + string.Concat(new[] { c.r, c.g, c.b }.Select(v => ((int)(v * 255)).ToString("X2"))); }
}
