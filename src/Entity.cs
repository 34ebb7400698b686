/*
 * Gives every moving game piece shared lateral movement, with subclasses hooking in through Init,
 * InternalUpdate and OnPlayerCollision. Awake finds the GameManager before calling Init. Each
 * frame eases x toward lane times _laneWidth. Touching the object named "Player" triggers the
 * collision hook.
 */
using UnityEngine;

public class Entity : MonoBehaviour 
{
	public float runSpeed = 5;
	protected float _laneWidth = 1.5f;
	protected float _xSpeed = 3.3f;
	
	public bool destroyMe;
	
	public int lane;
	protected GameManager _gameManager;
	
	float _xPos;
	
	void Awake()
	{
		_gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		Init();
	}
	
	void Start()
	{
		_xPos = transform.position.x;
	}
	
	protected virtual void Init()
	{
		
	}
	
	void Update ()
	{
		
		// Moves a fraction deltaTime*_xSpeed of the remaining gap each frame. For example, lane -1
		// with width 1.5 targets x = -1.5.
		_xPos = Mathf.Lerp(_xPos, _laneWidth * lane, Time.deltaTime * _xSpeed);
		
		transform.position = new Vector3(_xPos, transform.position.y, transform.position.z);
		
		InternalUpdate();
	}
	
	protected virtual void InternalUpdate()
	{
		
	}
	
	void OnTriggerEnter(Collider pCollider)
	{
		if (pCollider.gameObject.name == "Player")
		{
			OnPlayerCollision();	
		}
	}
	
	protected virtual void OnPlayerCollision()
	{
		
	}
	
	protected virtual void GiveScore(int pScore)
	{
		_gameManager.GiveScore(pScore);	
	}
}
