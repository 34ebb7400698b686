/*
 * Controls the player's lane. It reads lane -1, 0 or 1 from the horizontal axis, which a held
 * mouse overrides by screen half. The sprite bobs and rocks, and the base class eases x toward
 * lane times 1.1.
 */
using UnityEngine;

public class Player : Entity 
{
	float _yAnimSpeed = 3;
	float _startY;
	public fgSpriteMesh SpriteMesh;
	
	protected override void Init ()
	{
		_startY = SpriteMesh.transform.position.y;
		_laneWidth = 1.1f;
	}
	
	protected override void InternalUpdate()
	{
		lane = Mathf.RoundToInt(Input.GetAxis("Horizontal"));
		
		if (Input.GetMouseButton(0))
		{
			if (Input.mousePosition.x < Screen.width / 2)
				lane = -1;
			else
				lane = 1;
		}
		
		float pYAnim = Mathf.Sin(Time.time*_yAnimSpeed)*0.1f;
		float pRotAnim = Mathf.Cos(Time.time * _yAnimSpeed/2) * 10;
		SpriteMesh.transform.position = new Vector3(SpriteMesh.transform.position.x, _startY + pYAnim, SpriteMesh.transform.position.z);	
		SpriteMesh.transform.rotation = Quaternion.Euler(0, 0, pRotAnim);
	}
}
