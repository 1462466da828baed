/*
 * Holds the game's shared state (unlock progress, chosen level and car, mode, mute and per-level
 * scores) on one object that survives scene loads, and mirrors part of it in PlayerPrefs. On start
 * it either writes a default save when lvl_num reads as 0 or loads the stored values back.
 * save_progress stores only the unlock count, while save_on_android stores the twenty score
 * fields. Other screens call its toggle and link helpers.
 */
using UnityEngine;

public class Save_score : MonoBehaviour {

	//level vars
	public bool level_comp = false;
	public bool level_failed = false;
	//sound
	public bool mute = false;
	//people
	public bool people_on = false;
	//score
	public int current_score = 0;
	
	//is action reached?
	public bool action_time; // slow motion
	
	//level selection and other vars
	public int lvl_num = 1;
	public int selected_car = 1;
	public int current_lvl = 1;
	//game mode
	public string game_mode = "high";

	//vars for the scores
	public int lvl1_score = 0;
	public int lvl2_score = 0;
	public int lvl3_score = 0;
	public int lvl4_score = 0;
	public int lvl5_score = 0;
	public int lvl6_score = 0;
	public int lvl7_score = 0;
	public int lvl8_score = 0;
	public int lvl9_score = 0;
	public int lvl10_score = 0;
	public int lvl11_score = 0;
	public int lvl12_score = 0;
	public int lvl13_score = 0;
	public int lvl14_score = 0;
	public int lvl15_score = 0;
	public int lvl16_score = 0;
	public int lvl17_score = 0;
	public int lvl18_score = 0;
	public int lvl19_score = 0;
	public int lvl20_score = 0;
	
	// Use this for initialization
	void Awake () {
		// Without this call the object and its values would be destroyed on the next LoadLevel.
		DontDestroyOnLoad(transform.gameObject);
	}
	void Start () {
		// PlayerPrefs.GetInt returns 0 for a missing key, so a stored lvl_num of 0 or no key at
		// all is treated as no save.
		if(PlayerPrefs.GetInt("lvl_num") == 0)
		{
			Debug.Log("Creating Save");
			// assign_vars writes defaults to PlayerPrefs only; the fields keep their declared
			// starting values.
			assign_vars();
		}
		else
		{
			load_game();
			Debug.Log("Save Exist");
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void save_progress()
	{
		level_comp = true;
		// Unlocking advances only when the finished level is the newest unlocked one: lvl_num 4
		// with current_lvl 4 becomes 5, while replaying level 2 leaves it at 4.
		if(current_lvl == lvl_num)
		{
			lvl_num ++;
		}
		
		// Only lvl_num is written here; scores reach PlayerPrefs through save_on_android.
		PlayerPrefs.SetInt("lvl_num",lvl_num);
	}
	
	public void load_game()
	{
		// The keys read are lvl_num plus lvl_1 to lvl_20, the same keys written by assign_vars and
		// save_on_android.
		lvl_num = PlayerPrefs.GetInt("lvl_num");
		
		lvl1_score = PlayerPrefs.GetInt("lvl_1");
		lvl2_score = PlayerPrefs.GetInt("lvl_2");
		lvl3_score = PlayerPrefs.GetInt("lvl_3");
		lvl4_score = PlayerPrefs.GetInt("lvl_4");
		lvl5_score = PlayerPrefs.GetInt("lvl_5");
		lvl6_score = PlayerPrefs.GetInt("lvl_6");
		lvl7_score = PlayerPrefs.GetInt("lvl_7");
		lvl8_score = PlayerPrefs.GetInt("lvl_8");
		lvl9_score = PlayerPrefs.GetInt("lvl_9");
		lvl10_score = PlayerPrefs.GetInt("lvl_10");
		lvl11_score = PlayerPrefs.GetInt("lvl_11");
		lvl12_score = PlayerPrefs.GetInt("lvl_12");
		lvl13_score = PlayerPrefs.GetInt("lvl_13");
		lvl14_score = PlayerPrefs.GetInt("lvl_14");
		lvl15_score = PlayerPrefs.GetInt("lvl_15");
		lvl16_score = PlayerPrefs.GetInt("lvl_16");
		lvl17_score = PlayerPrefs.GetInt("lvl_17");
		lvl18_score = PlayerPrefs.GetInt("lvl_18");
		lvl19_score = PlayerPrefs.GetInt("lvl_19");
		lvl20_score = PlayerPrefs.GetInt("lvl_20");
	}
	
	public void assign_vars()
	{
		PlayerPrefs.SetInt("lvl_num",1);
		PlayerPrefs.SetInt("lvl_1", 0);
		PlayerPrefs.SetInt("lvl_2", 0);
		PlayerPrefs.SetInt("lvl_3", 0);
		PlayerPrefs.SetInt("lvl_4", 0);
		PlayerPrefs.SetInt("lvl_5", 0);
		PlayerPrefs.SetInt("lvl_6", 0);
		PlayerPrefs.SetInt("lvl_7", 0);
		PlayerPrefs.SetInt("lvl_8", 0);
		PlayerPrefs.SetInt("lvl_9", 0);
		PlayerPrefs.SetInt("lvl_10", 0);
		PlayerPrefs.SetInt("lvl_11", 0);
		PlayerPrefs.SetInt("lvl_12", 0);
		PlayerPrefs.SetInt("lvl_13", 0);
		PlayerPrefs.SetInt("lvl_14", 0);
		PlayerPrefs.SetInt("lvl_15", 0);
		PlayerPrefs.SetInt("lvl_16", 0);
		PlayerPrefs.SetInt("lvl_17", 0);
		PlayerPrefs.SetInt("lvl_18", 0);
		PlayerPrefs.SetInt("lvl_19", 0);
		PlayerPrefs.SetInt("lvl_20", 0);
	}

	public void save_on_android()
	{

		PlayerPrefs.SetInt("lvl_1",lvl1_score);
		PlayerPrefs.SetInt("lvl_2",lvl2_score);
		PlayerPrefs.SetInt("lvl_3",lvl3_score);
		PlayerPrefs.SetInt("lvl_4",lvl4_score);
		PlayerPrefs.SetInt("lvl_5",lvl5_score);
		PlayerPrefs.SetInt("lvl_6",lvl6_score);
		PlayerPrefs.SetInt("lvl_7",lvl7_score);
		PlayerPrefs.SetInt("lvl_8",lvl8_score);
		PlayerPrefs.SetInt("lvl_9",lvl9_score);
		PlayerPrefs.SetInt("lvl_10",lvl10_score);
		PlayerPrefs.SetInt("lvl_11",lvl11_score);
		PlayerPrefs.SetInt("lvl_12",lvl12_score);
		PlayerPrefs.SetInt("lvl_13",lvl13_score);
		PlayerPrefs.SetInt("lvl_14",lvl14_score);
		PlayerPrefs.SetInt("lvl_15",lvl15_score);
		PlayerPrefs.SetInt("lvl_16",lvl16_score);
		PlayerPrefs.SetInt("lvl_17",lvl17_score);
		PlayerPrefs.SetInt("lvl_18",lvl18_score);
		PlayerPrefs.SetInt("lvl_19",lvl19_score);
		PlayerPrefs.SetInt("lvl_20",lvl20_score);
	}

	public void mode_switch()
	{
		// Any value other than "high" switches to "high", so after a call the field holds one of
		// the two strings.
		if(game_mode == "high")
		{
			game_mode = "relax";
		}
		else
		{
			game_mode = "high";
		}
	}
	

	//others

	public void more_games_fun()
	{
		// The second URL is opened only if the first OpenURL call throws.
		try {
			Application.OpenURL("market://search?q=pub:JalbeRex");
		} catch {
			Application.OpenURL("https://play.google.com/store/apps/developer?id=JalbeRex");
		}
	}
	
	public void sound_fun()
	{
		// The flag and the AudioSource on this object are flipped together, so mute stays in step
		// with the audio state.
		if(!mute)
		{
			mute = true;
			audio.mute = true;
		}
		else
		{
			mute = false;
			audio.mute = false;
		}
	}
}
