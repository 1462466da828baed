using UnityEngine;
using System.Collections;

/// <summary>
/// Plays one slow-motion burst the first time saves.action_time becomes true, with cam2 and fire
/// shown for delay seconds.
/// </summary>
public class Slow_motion : MonoBehaviour {
	
	//for particle
	public GameObject fire;
	//camera
	public GameObject cam2;		
	//how long it should last
	public float delay;
	//has the burst started?
	public bool action_start;
	
	public Save_score saves;
	
	// Use this for initialization
	void Start () {
		// Clears the flag on the persistent save object, which otherwise carries over from the
		// last scene.
		saves.action_time = false;
		action_start = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(saves.action_time && !action_start)
		{
			// Set before starting so the burst fires only once per scene even if action_time stays
			// true.
			action_start = true;
			start_slow_motion();
		}
	}
	
	void start_slow_motion()
	{
		// Half speed; WaitForSeconds runs on scaled time, so the burst lasts about twice delay in
		// real seconds.
		Time.timeScale =  0.5f;
		cam2.SetActive(true);
		fire.SetActive(true);
		StartCoroutine(WAIT());
	}
	//internals
	IEnumerator WAIT()
	{
		yield return new WaitForSeconds(delay);
		Time.timeScale = 1.0f;
		cam2.SetActive(false);
		fire.SetActive(false);
	}
}
