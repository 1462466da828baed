using UnityEngine;

public class Rotate_platform : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 15 degrees per second about world up, regardless of the object's own tilt.
		transform.Rotate(Vector3.up * Time.deltaTime * 15, Space.World);
	}
}
