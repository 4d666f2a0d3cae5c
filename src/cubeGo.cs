using UnityEngine;

public class cubeGo : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Tilt moves the object by the raw reading each frame; z is negated.
		this.transform.Translate(Input.acceleration.x, 0 , -Input.acceleration.z );
	}
}
