/*
 * Runs the main menu: it reloads saved progress into the shared Save_score, turns left clicks on
 * named buttons into sound, scene, link or mode actions, and redraws the two mode sprites every
 * frame from game_mode.
 */
using UnityEngine;

public class menu_script : MonoBehaviour {

	public Save_score saves;

	//sprite name changes
	GameObject UI_target;
	public UISprite yourSprite;

	// Use this for initialization
	void Start () {
		saves.load_game();
		// load_game gives 0 when no lvl_num key exists, so this keeps lvl_num at least 1.
		if(saves.lvl_num == 0)
		{
			saves.lvl_num = 1;
		}
	}
	
	// Update is called once per frame
	void Update () {

		Camera cam = GameObject.Find("UICamera").camera;
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);

		if(Input.GetMouseButtonDown(0))
		{
			
			//check if current transform is in the  hit zone
			if(Physics.Raycast(ray,out hit))
			{
				//INGAME BTNs
				
				if(hit.transform.name == "sound_btn")
				{
					saves.sound_fun();
				}
				if(hit.transform.name == "play_btn")
				{
					Application.LoadLevel("level_selection");
				}

				if(hit.transform.name == "more_btn")
				{
					saves.more_games_fun();
				}
				// Both mode buttons call the same toggle, so clicking either one flips the mode.
				if(hit.transform.name == "high_btn")
				{
					saves.mode_switch();
				}
				if(hit.transform.name == "relax_btn")
				{
					saves.mode_switch();
				}
			}		
		}

		//update sprite
		if(saves.game_mode == "high")
		{
			// Sprites are set every frame from game_mode rather than on click: "high" gives high_s
			// "higscore_btn2" and relax_s "relaxed_btn", and any other mode gives the reverse
			// pairing.
			UI_target = GameObject.Find("high_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "higscore_btn2";
						
			UI_target = GameObject.Find("relax_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "relaxed_btn";
		}
		else
		{
			UI_target = GameObject.Find("high_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "higscore_btn";
						
			UI_target = GameObject.Find("relax_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "relaxed_btn2";
		}

	}
}
