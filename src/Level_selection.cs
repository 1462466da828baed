/*
 * Drives the level-selection screen. At start it puts a lock sprite on every level above the
 * player's unlocked count. Each frame it turns a left click into a button action by casting a ray
 * from the UICamera through the mouse position and matching the hit object's name against fixed
 * button names. Unlocks come from the shared Save_score's lvl_num. Choosing a level writes
 * current_lvl into that same object before the "levels" scene loads.
 */
using UnityEngine;

public class Level_selection : MonoBehaviour {

	/// <summary>
	/// Shared progress holder: lvl_num decides which level buttons respond and which locks are
	/// cleared, and current_lvl receives the chosen level.
	/// </summary>
	public Save_score saves;

	//sprite name changes
	GameObject UI_target;
	/// <summary>
	/// Scratch reference reused for every sprite edit; any value assigned in the inspector is
	/// replaced on the first lookup in detect_level.
	/// </summary>
	public UISprite yourSprite;

	// Use this for initialization
	void Start () {
		// Locks are drawn once, here, from lvl_num, so a change to lvl_num while this scene is
		// open is not shown until the scene loads again.
		detect_level();
	}
	
	// Update is called once per frame
	void Update () {

		// The camera is looked up by name every frame, so an object named UICamera must exist in
		// this scene; the ray is built each frame but only used when a press happens.
		Camera cam = GameObject.Find("UICamera").camera;
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);

		// GetMouseButtonDown is true only on the frame the left button goes down, so holding the
		// button gives one action per press.
		if(Input.GetMouseButtonDown(0))
		{
			
			//check if current transform is in the  hit zone
			if(Physics.Raycast(ray,out hit))
			{	//INGAME BTNs
				
				// Each name check is a separate if, but a hit object has one name and all the
				// button names differ, so at most one branch runs per click.
				if(hit.transform.name == "sound_btn")
				{
					saves.sound_fun();
				}
				if(hit.transform.name == "menu_btn")
				{
					// Scenes are loaded by name, so menu, car_selection and levels must be in the
					// build's scene list for these buttons to work.
					Application.LoadLevel("menu");
				}
				if(hit.transform.name == "select_btn")
				{
					Application.LoadLevel("car_selection");
				}
				
				if(hit.transform.name == "more_btn")
				{
					saves.more_games_fun();
				}
				// Level buttons are gated by lvl_num, the highest unlocked level: with lvl_num 3,
				// btn1 to btn3 call level_selected and a click on btn4 or higher does nothing.
				if(hit.transform.name == "btn1" && saves.lvl_num >= 1)
				{
					level_selected(1);
				}
				if(hit.transform.name == "btn2" && saves.lvl_num >= 2)
				{
					level_selected(2);
				}
				if(hit.transform.name == "btn3" && saves.lvl_num >= 3)
				{
					level_selected(3);
				}
				if(hit.transform.name == "btn4" && saves.lvl_num >= 4)
				{
					level_selected(4);
				}
				if(hit.transform.name == "btn5" && saves.lvl_num >= 5)
				{
					level_selected(5);
				}
				if(hit.transform.name == "btn6" && saves.lvl_num >= 6)
				{
					level_selected(6);
				}
				if(hit.transform.name == "btn7" && saves.lvl_num >= 7)
				{
					level_selected(7);
				}
				if(hit.transform.name == "btn8" && saves.lvl_num >= 8)
				{
					level_selected(8);
				}
				if(hit.transform.name == "btn9" && saves.lvl_num >= 9)
				{
					level_selected(9);
				}
				if(hit.transform.name == "btn10" && saves.lvl_num >= 10)
				{
					level_selected(10);
				}
				if(hit.transform.name == "btn11" && saves.lvl_num >= 11)
				{
					level_selected(11);
				}
				if(hit.transform.name == "btn12" && saves.lvl_num >= 12)
				{
					level_selected(12);
				}
				if(hit.transform.name == "btn13" && saves.lvl_num >= 13)
				{
					level_selected(13);
				}
				if(hit.transform.name == "btn14" && saves.lvl_num >= 14)
				{
					level_selected(14);
				}
				if(hit.transform.name == "btn15" && saves.lvl_num >= 15)
				{
					level_selected(15);
				}
				if(hit.transform.name == "btn16" && saves.lvl_num >= 16)
				{
					level_selected(16);
				}
				if(hit.transform.name == "btn17" && saves.lvl_num >= 17)
				{
					level_selected(17);
				}
				if(hit.transform.name == "btn18" && saves.lvl_num >= 18)
				{
					level_selected(18);
				}
				if(hit.transform.name == "btn19" && saves.lvl_num >= 19)
				{
					level_selected(19);
				}
				if(hit.transform.name == "btn20" && saves.lvl_num >= 20)
				{
					level_selected(20);
				}
			}		
		}
	}

	/// <summary>
	/// Resets the screen to the fully locked state, then clears locks up to lvl_num. Doing the
	/// reset first means the result depends only on lvl_num, not on sprite names left in the scene.
	/// </summary>
	void detect_level()
	{
		//default vars
		UI_target = GameObject.Find("loading_s");
		yourSprite = UI_target.GetComponent<UISprite>();
		// The loading indicator starts with the sprite name "NONE"; level_selected swaps it to
		// "loading".
		yourSprite.spriteName = "NONE";
		// Locks exist here for levels 2 to 20 only; level 1 has no lock object, in line with btn1
		// needing just lvl_num >= 1.
		UI_target = GameObject.Find("lock2");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock3");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock4");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock5");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock6");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock7");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock8");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock9");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock10");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock11");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock12");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock13");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock14");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock15");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock16");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock17");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock18");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock19");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find("lock20");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";

		//writing on vars
		if(saves.lvl_num >=2)
		{
			// Each lockN with N at most lvl_num gets the sprite name "NONE": with lvl_num 5, lock2
			// to lock5 change and lock6 to lock20 keep "lock". The btnN click gate in Update uses
			// the same threshold, so a cleared lock and a clickable button go together.
			UI_target = GameObject.Find("lock2");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=3)
		{
			UI_target = GameObject.Find("lock3");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=4)
		{
			UI_target = GameObject.Find("lock4");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=5)
		{
			UI_target = GameObject.Find("lock5");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=6)
		{
			UI_target = GameObject.Find("lock6");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=7)
		{
			UI_target = GameObject.Find("lock7");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=8)
		{
			UI_target = GameObject.Find("lock8");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=9)
		{
			UI_target = GameObject.Find("lock9");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=10)
		{
			UI_target = GameObject.Find("lock10");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=11)
		{
			UI_target = GameObject.Find("lock11");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=12)
		{
			UI_target = GameObject.Find("lock12");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=13)
		{
			UI_target = GameObject.Find("lock13");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=14)
		{
			UI_target = GameObject.Find("lock14");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=15)
		{
			UI_target = GameObject.Find("lock15");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=16)
		{
			UI_target = GameObject.Find("lock16");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=17)
		{
			UI_target = GameObject.Find("lock17");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=18)
		{
			UI_target = GameObject.Find("lock18");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=19)
		{
			UI_target = GameObject.Find("lock19");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
		if(saves.lvl_num >=20)
		{
			// An lvl_num above 20 clears every lock and has no further effect on this screen.
			UI_target = GameObject.Find("lock20");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
	}

	/// <summary>
	/// Shows the loading sprite, records num as saves.current_lvl and loads the levels scene. The
	/// write must come before LoadLevel, and it lasts past the scene change because Save_score
	/// keeps its object across loads.
	/// </summary>
	void level_selected(int num)
	{
		//change sprite
		UI_target = GameObject.Find("loading_s");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "loading";
		//select level
		saves.current_lvl = num;
		//Change to level
		Application.LoadLevel("levels");
	}
}
