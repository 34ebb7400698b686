using UnityEngine;

public class RotateTest : MonoBehaviour 
{
	public Vector3 rotate = Vector3.zero;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Euler degrees per second, so the turn rate is independent of frame rate.
		transform.Rotate( rotate * Time.deltaTime );
	}
}
