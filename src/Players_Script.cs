using UnityEngine;

/// <summary>
/// Walks back and forth between waypoints w1 and w2, swapping target when within 1 unit.
/// </summary>
public class Players_Script : MonoBehaviour {

	public Transform w1;
	public Transform w2;
	
	Transform target;
	int t = 1;
	
	//variables for script 
	public float speed = 5.0f; //speed of the person
	
	// Use this for initialization
	void Start () {
		//custom animation speed
		animation["Run"].speed = 2;
	}
	
	// Update is called once per frame
	void Update () {
		//var set
		if(t == 1)
		{
			target = w1;
		}
		if(t == 2)
		{
			target = w2;
		}
		//target lock
		transform.LookAt(target);
		
		// Frame-rate independent step: at speed 5 and 0.02 s per frame the walker moves 0.1 units.
		float step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, target.position, step);
		
		float dist = Vector3.Distance(transform.position, target.transform.position);
		if(dist < 1.0f)
		{
			change_t(t);
		}
		
		
	}
	//changing target
	void change_t(int num)
	{
		if(num == 1)
		{
			t = 2;
		}
		if(num == 2)
		{
			t = 1;
		}
	}
}
