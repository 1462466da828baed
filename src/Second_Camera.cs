using UnityEngine;

public class Second_Camera : MonoBehaviour {

	public Transform car;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps the slow-motion camera aimed at car every frame.
		transform.LookAt(car);
	}
}
