/*
 * Runs the end-of-level overlay. On a left click it casts a ray from the UI camera, acts on the
 * named button that was hit, then sets the overlay sprites to match the shared Save_score flags.
 * The level_comp and level_failed flags select one of three states: completed, failed, or still
 * playing. Completing level 10 gets its own game-complete layout. Every button that leaves the
 * scene first resets Time.timeScale to 1, because the time scale carries over across scene loads.
 */
using UnityEngine;

public class level_complete : MonoBehaviour 
{
	/// <summary>
	/// Shared game state holding the result flags and current level, assigned in the inspector.
	/// </summary>
	public Save_score saves;
	/// <summary>
	/// UI_target and yourSprite are reused as scratch references for each sprite lookup, so
	/// yourSprite ends each frame pointing at whichever sprite was set last.
	/// </summary>
	private GameObject UI_target;
	public UISprite yourSprite;
	
	// Use this for initialization
	void Start () 
	{
		// Clearing both flags on load starts the scene in the playing state, where every overlay
		// sprite is blanked.
		saves.level_comp = false;
		saves.level_failed = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The camera is found by name on every frame, so the scene must contain an object called
		// "UICamera".
		Camera uiCamera = GameObject.Find("UICamera").camera;
		RaycastHit hit;
		Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonDown(0))
		{
			if (Physics.Raycast(ray, out hit))
			{
				// Quit answers in every state and loads the scene at build index 0.
				if(hit.transform.name == "quit_btn")
				{
					Time.timeScale = 1f;
					Application.LoadLevel(0);
				}
				
				// Which buttons respond depends on the flags; for example, next_btn is ignored
				// after a failure.
				if(saves.level_comp)
				{
					if(hit.transform.name == "more_btn")
					{
					saves.more_games_fun();
					}
					if(hit.transform.name == "select_btn")
					{
						Time.timeScale = 1f;
						saves.level_comp = false;
						Application.LoadLevel("level_selection");
					}
					// From level 9 a click raises current_lvl to 10 and reloads "levels", while at
					// level 10 the click does nothing.
					if(hit.transform.name == "next_btn" && saves.current_lvl < 10)
					{
						Time.timeScale = 1f;
						saves.level_comp = false;
						saves.current_lvl++;
						Application.LoadLevel("levels");
					}
				}
				else if(saves.level_failed)
				{
					if(hit.transform.name == "more_btn")
					{
						saves.more_games_fun();
					}
					if(hit.transform.name == "select_btn")
					{
						Time.timeScale = 1f;
						saves.level_comp = false;
						Application.LoadLevel("level_selection");
					}
				}
				else
				{
					if(hit.transform.name == "reset_btn")
					{
					Time.timeScale = 1f;
					// Restarting is only possible while neither flag is set, and it reloads the
					// current scene asynchronously.
					Application.LoadLevelAsync(Application.loadedLevelName);
					}
				}
			}
		}
		
		// All five sprites are rewritten every frame, so the overlay follows any change to the
		// flags on the very next frame.
		if(saves.level_comp)
		{
			if(saves.current_lvl == 10)
			{
				UI_target = GameObject.Find("more_s");
				yourSprite = UI_target.GetComponent<UISprite>();
				yourSprite.spriteName = "more_btn";
				
				UI_target = GameObject.Find("next_s");
				yourSprite = UI_target.GetComponent<UISprite>();
				yourSprite.spriteName = "NONE";
				
				UI_target = GameObject.Find("select_s");
				yourSprite = UI_target.GetComponent<UISprite>();
				yourSprite.spriteName = "select_level_btn";
				
				UI_target = GameObject.Find("level_comp");
				yourSprite = UI_target.GetComponent<UISprite>();
				yourSprite.spriteName = "game_complete";
				
				UI_target = GameObject.Find("back_s");
				yourSprite = UI_target.GetComponent<UISprite>();
				yourSprite.spriteName = "back";
			}
			else
			{
				UI_target = GameObject.Find("more_s");
				yourSprite = UI_target.GetComponent<UISprite>();
				yourSprite.spriteName = "more_btn";
				
				UI_target = GameObject.Find("next_s");
				yourSprite = UI_target.GetComponent<UISprite>();
				yourSprite.spriteName = "next_btn";
				
				UI_target = GameObject.Find("select_s");
				yourSprite = UI_target.GetComponent<UISprite>();
				yourSprite.spriteName = "select_level_btn";
				
				UI_target = GameObject.Find("level_comp");
				yourSprite = UI_target.GetComponent<UISprite>();
				yourSprite.spriteName = "level_complete";
				
				UI_target = GameObject.Find("back_s");
				yourSprite = UI_target.GetComponent<UISprite>();
				yourSprite.spriteName = "back";
			}
		}
		else if(saves.level_failed)
		{
			UI_target = GameObject.Find("more_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "more_btn";
			
			UI_target = GameObject.Find("next_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
			
			UI_target = GameObject.Find("select_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "select_level_btn";
			
			UI_target = GameObject.Find("level_comp");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "failed";
			
			UI_target = GameObject.Find("back_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "back";
		}
		else
		{
			// While playing, every sprite is set to "NONE", which hides the overlay.
			UI_target = GameObject.Find("more_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
			
			UI_target = GameObject.Find("next_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
			
			UI_target = GameObject.Find("select_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
			
			UI_target = GameObject.Find("level_comp");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
			
			UI_target = GameObject.Find("back_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
		}
	}
}
