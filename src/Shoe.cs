/*
 * Moves a shoe sprite along its local z axis to play a stomp. Step and Stomp use iTween to drive
 * _stompVal up to 1 over 0.1 s, and Update turns that value into the shoe's depth. When the tween
 * finishes, StopStomp plays a sound, lowers the render queue, switches the sprite frame, sends
 * Shake to GameManager2, schedules AddCollision after 0.05 s and tweens back to 0. AddCollision
 * turns the colliders on for two FixedUpdate steps, after which FixedUpdate turns them off again.
 */
using UnityEngine;

public class Shoe : MonoBehaviour 
{
	
	public Transform colliderContainer;
	public Transform shoeContainer;
	
	float _stompVal = 0;
	
	public fgSpriteMesh _spriteMesh;
	
	public AudioClip[] sndStomp;
		
	int _startRenderQueue;
	
	// Use this for initialization
	void Awake () 
	{
		shoeContainer.gameObject.transform.localPosition = - Vector3.forward * 5;
		
		RemoveCollision();
		
		// Awake draws the sprite 10 queue slots above its starting queue; StopStomp later puts it
		// 10 below.
		_startRenderQueue = _spriteMesh.renderer.material.renderQueue;
		_spriteMesh.renderer.material.renderQueue = _startRenderQueue + 10;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// At _stompVal 0 the shoe sits 5 units back on z, and at 1 it sits at the origin; 0.5
		// gives -2.5.
		shoeContainer.gameObject.transform.localPosition = - Vector3.forward * (1-_stompVal) * 5;
		
	}
	
	public void Step()
	{	
		Stomp();		
	}
	
	public void HideShoe()
	{
	}	
	
	public void RemoveShoe()
	{
		shoeContainer.gameObject.SetActiveRecursively(false);
	}
	
	public void RemoveCollision()
	{
		colliderContainer.gameObject.SetActiveRecursively(false);
	}
	
	public void AddCollision()
	{
		colliderContainer.gameObject.SetActiveRecursively(true);
		// FixedUpdate counts 2 down to 1 and then 0, so the colliders switch off on the second
		// physics step.
		_fixedCount = 2;
	}
	
	public void SetColliderScale(int pNum)
	{
		// pNum mirrors both containers on x. -1 chooses frame 2, and StopStomp turns that into 0;
		// any other value chooses 3, which becomes 1.
		colliderContainer.transform.localScale = new Vector3(pNum,1,1);
		shoeContainer.transform.localScale = new Vector3(pNum,1,1);
		
		if(pNum == -1)
			_spriteMesh.Sprite = 2;
		else
			_spriteMesh.Sprite = 3;
	}
	
	int _fixedCount = 0;
	void FixedUpdate()
	{
		// The countdown runs only while the colliders are on, so its value doesn't matter in
		// between.
		if(colliderContainer.gameObject.active)
		{
			_fixedCount--;
			if(_fixedCount <= 0)
				colliderContainer.gameObject.SetActiveRecursively(false);	
		}	
	}
	
	
	public void Stomp()
	{
		// A stomp that starts during the return tween stops it and rises from the current
		// _stompVal.
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", _stompVal,
			"to", 1.0f, 
			"easetype", iTween.EaseType.linear,
			"time", 0.1f,
			"onupdate", "OnStompChanged",
			"oncomplete","StopStomp",
			"onupdatetarget", gameObject,
			"oncompletetarget", gameObject)
		);	
	}
	
	public void StopStomp()
	{
		
		fgAudio.Play( sndStomp, transform.position);
		
		_spriteMesh.renderer.material.renderQueue = _startRenderQueue - 10; 
		
		Invoke("AddCollision", 0.05f);
		
		if(_spriteMesh.Sprite == 2)
			_spriteMesh.Sprite = 0;
		else
			_spriteMesh.Sprite = 1;
		
		GameObject.Find("GameManager2").SendMessage("Shake");
		
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", _stompVal,
			"to", 0.0f, 
			"easetype", iTween.EaseType.linear,
			"time", 0.1f,
			"onupdate", "OnStompChanged",
			"onupdatetarget", gameObject)
		);	
	}
	
	public void OnStompChanged(float pVal)
	{
		_stompVal = pVal;	
	}
}
