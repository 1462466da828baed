using UnityEngine;

/// <summary>
/// Turns on the car and camera at scene start, whatever state the scene saved them in.
/// </summary>
public class choose_car : MonoBehaviour {

	public Save_score saves;
	public GameObject car1;
	public GameObject cam1;

	// Use this for initialization
	void Start () {
		cam1.SetActive(true);
		car1.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
