using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the editor's and the engine's part. It builds the four scenes in code with each
/// script's fields wired, loads scene 0, then runs frames on commands read one a line:
/// tap NAME, drive VX VZ, frames N. After each it prints the scene, the sprites and the save.
/// </summary>
public static class Program {

	public static void Main()
	{
		Start();
		Console.WriteLine(State());
		string line;
		while((line = Console.ReadLine()) != null)
		{
			Run(line);
			Console.WriteLine(State());
		}
	}

	public static void Start()
	{
		if(Engine.scenes.Count == 0)
		{
			Scene("menu", Menu);
			Scene("level_selection", Level_selection);
			Scene("car_selection", Car_selection);
			Scene("levels", Levels);
		}
		Engine.Start();
		Engine.Frame();
	}

	public static void Run(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		GameObject car = GameObject.Find("car");
		if(words.Length == 2 && words[0] == "tap")
		{
			Tap(words[1]);
		}
		else if(words.Length == 3 && words[0] == "drive" && car != null)
		{
			// Stands in for the steering and pedals, which are not in this project.
			car.GetComponent<Rigidbody>().velocity = new Vector3(Number(words[1]), 0, Number(words[2]));
		}
		else if(words.Length == 2 && words[0] == "frames")
		{
			for(int i = 0; i < (int)Number(words[1]); i++)
			{
				Engine.Frame();
			}
		}
		else
		{
			Console.WriteLine("commands: tap NAME, drive VX VZ (in levels), frames N");
		}
	}

	// A tap on the object's place on the UICamera's screen, held for one frame, then one frame more.
	static void Tap(string name)
	{
		GameObject target = GameObject.Find(name), cam = GameObject.Find("UICamera");
		if(target == null || cam == null)
		{
			Console.WriteLine("nothing to tap named " + name);
			return;
		}
		Vector3 place = target.transform.position - cam.transform.position;
		Input.mousePosition = new Vector3(place.x, place.y, 0);
		Input.pressed = true;
		Engine.Frame();
		Input.pressed = false;
		Engine.Frame();
	}

	public static string State()
	{
		Save_score s = Saves();
		string sprites = string.Join(" ", Engine.Active<UISprite>().Select(u => u.name + "=" + u.spriteName));
		return Application.loadedLevelName + " | " + sprites + " | lvl_num=" + s.lvl_num + " current_lvl=" + s.current_lvl
			+ " level_comp=" + s.level_comp + " level_failed=" + s.level_failed + " game_mode=" + s.game_mode
			+ " mute=" + s.mute + " timeScale=" + Time.timeScale.ToString(CultureInfo.InvariantCulture);
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Scene(string name, Action build)
	{
		Engine.scenes.Add(new KeyValuePair<string, Action>(name, build));
	}

	//scenes

	static void Menu()
	{
		UICamera(0);
		menu_script menu = Add("menu", 0, -50).AddComponent<menu_script>();
		Buttons(0, "sound_btn", "play_btn", "more_btn", "high_btn", "relax_btn");
		Sprites("high_s", "relax_s");
		// Made on the first load only; DontDestroyOnLoad keeps it for the other scenes.
		if(Saves() == null)
		{
			GameObject save = Add("Save_score", 0, -100);
			save.AddComponent<AudioSource>();
			save.AddComponent<Save_score>();
		}
		menu.saves = Saves();
	}

	static void Level_selection()
	{
		UICamera(0);
		Add("level_selection", 0, -50).AddComponent<Level_selection>().saves = Saves();
		Buttons(0, "sound_btn", "menu_btn", "select_btn", "more_btn");
		Buttons(2, Enumerable.Range(1, 20).Select(i => "btn" + i).ToArray());
		Sprites(new[] { "loading_s" }.Concat(Enumerable.Range(2, 19).Select(i => "lock" + i)).ToArray());
	}

	static void Car_selection()
	{
		choose_car chooser = Add("choose_car", 0, -50).AddComponent<choose_car>();
		chooser.saves = Saves();
		Add("platform", 0, 0).AddComponent<Rotate_platform>();
		chooser.car1 = Add("car1", 0, 1);
		chooser.cam1 = Add("cam1", 0, 3, -8);
		chooser.car1.SetActive(false);
		chooser.cam1.SetActive(false);
	}

	// The car drives along z over ground tagged "ter", through col_action to the spot "second"; a
	// wall stands beside the way. The end screen's camera and buttons are at height 100.
	static void Levels()
	{
		GameObject car = Add("car", 0, 0.5f);
		car.AddComponent<Rigidbody>();
		Box(car, 1, 1, 2).isTrigger = true;
		car.AddComponent<ParkingSpot>().saves = Saves();
		Box(Add("ground", 0, -0.4f), 100, 1, 100).gameObject.tag = "ter";
		Box(Add("col_action", 0, 0.5f, 5), 4, 1, 1).isTrigger = true;
		Box(Add("second", 0, 0.5f, 12), 3, 1, 4).isTrigger = true;
		Add("parking_spot2", 0, 0, 12);
		Box(Add("wall", 4, 0.5f), 1, 1, 4);
		Add("Wheely", 0, 0);
		Add("Action_cam", 0, 5, -8);
		Sprites("counter");

		Slow_motion slow = Add("slow_motion", 0, -50).AddComponent<Slow_motion>();
		slow.saves = Saves();
		slow.delay = 0.5f;
		slow.fire = Add("fire", 0, 1, 5);
		slow.cam2 = Add("cam2", 5, 3, 5);
		slow.cam2.AddComponent<Second_Camera>().car = car.transform;
		slow.fire.SetActive(false);
		slow.cam2.SetActive(false);

		GameObject walker = Add("walker", -15, 0, 20);
		walker.AddComponent<Animation>().clips["Run"] = new AnimationState();
		Players_Script walk = walker.AddComponent<Players_Script>();
		walk.w1 = Add("w1", -20, 0, 20).transform;
		walk.w2 = Add("w2", -10, 0, 20).transform;

		UICamera(100);
		Add("level_complete", 0, -50).AddComponent<level_complete>().saves = Saves();
		Buttons(100, "quit_btn", "more_btn", "select_btn", "next_btn", "reset_btn");
		Sprites("more_s", "next_s", "select_s", "level_comp", "back_s");
	}

	//parts

	static Save_score Saves()
	{
		GameObject save = GameObject.Find("Save_score");
		return save == null ? null : save.GetComponent<Save_score>();
	}

	static GameObject Add(string name, float x, float y, float z = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static Collider Box(GameObject o, float x, float y, float z)
	{
		Collider box = o.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		return box;
	}

	static void UICamera(float y)
	{
		Add("UICamera", 0, y, -10).AddComponent<Camera>();
	}

	// A row of buttons two units apart, in front of the UICamera.
	static void Buttons(float y, params string[] names)
	{
		for(int i = 0; i < names.Length; i++)
		{
			Box(Add(names[i], 2 * i, y), 1, 1, 1);
		}
	}

	static void Sprites(params string[] names)
	{
		foreach(string name in names)
		{
			Add(name, 0, -50).AddComponent<UISprite>();
		}
	}
}
