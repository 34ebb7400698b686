/*
 * Pulls the camera back from its starting position along its forward axis, by an eased Zoom
 * (clamped to 0..1) times MaxZoomDistance.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
	public float Zoom;
	private float _easedZoom;
	private Vector3 _startVector;
	public float MaxZoomDistance = 10;
	
	void Awake()
	{
		_startVector = transform.position;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		Zoom = Mathf.Clamp01(Zoom);
		_easedZoom = Mathf.Lerp(_easedZoom, Zoom, Time.deltaTime * 1);
		transform.position = _startVector - (transform.forward * _easedZoom * MaxZoomDistance);
	}
}
