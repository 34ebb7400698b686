using UnityEngine;

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// The splash stays up for 2.5 seconds before the main level loads.
		Invoke("Play",2.5f);

	}

	void Play()
	{		
		
		Application.LoadLevel("Game2");
	}

}
