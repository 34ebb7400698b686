/*
 * Moves a runner or danger forward along z at its own speed times GameManager2.GuySpeed. When a
 * Shoe-layer collider touches it, it turns into a dead sprite and reports StepOnGuy or
 * StepOnDanger by message. Dead ones slide back with the ground at 2*GroundSpeed, like shoes.
 * Anything outside z -4..2.6 is destroyed, and dangers also report RemoveDanger to balance the
 * AddDanger sent in Start.
 */
using UnityEngine;

public class Guy : MonoBehaviour
{
	public enum Mode
	{
		Running
	}
	
	fgSpriteMesh _spriteMesh;
	float _animationTimer;
	public bool danger;
	bool _dead;
	float _runSpeed = 0.9f;
	Mode _mode;
	
	// Use this for initialization
	void Start ()
	{
		_spriteMesh = GetComponent<fgSpriteMesh>();
		// Runners end up with speeds of 0.63..1.17 and dangers with 0.27..0.45.
		if (!danger)
			_runSpeed = _runSpeed * Random.Range(0.7f, 1.3f);
		else
			_runSpeed = _runSpeed * Random.Range(0.3f, 0.5f);
		if (danger)
			GameObject.Find("GameManager2").SendMessage("AddDanger");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (_dead)
		{
			transform.Translate(-Vector3.forward * Time.deltaTime * (GameManager2.GroundSpeed * 2), Space.World);
		}
		else
		{
			transform.Translate(Vector3.forward * Time.deltaTime * (_runSpeed * GameManager2.GuySpeed), Space.World);
			
			if (!danger)
			{
				_animationTimer -= Time.deltaTime;
				if (_animationTimer <= 0)
				{
					_animationTimer = Random.Range(0.1f, 1f);
					switch (_mode)
					{
					case Mode.Running:
						float pRand = Random.value;
						if (pRand < 0.75f)
							PlayAnimation("run");
						else
							PlayAnimation("lookback");
						break;
					}
				}
			}
		}
		
		if (transform.position.z > 2.6f || transform.position.z < -4f)
		{
			Destroy(this.gameObject);
			if (danger)
				GameObject.Find("GameManager2").SendMessage("RemoveDanger");
		}
	}
	
	void PlayAnimation(string pName)
	{
		if (_spriteMesh.SpriteAnimation.CurrentAnimationID != pName)
			_spriteMesh.SpriteAnimation.Play(pName);
	}
	
	void OnTriggerEnter(Collider pCollider)
	{
		// Dead runners lying behind z -3.4 ignore further shoe contacts.
		if (_dead && !danger)
		{
			if (transform.position.z < -3.4f)
				return;
		}
		
		if (pCollider.gameObject.layer == LayerMask.NameToLayer("Shoe"))
		{
			if (!danger)
			{
				_spriteMesh.SpriteAnimation.Stop();
				// Rounding a value from 6 to 8.4 picks sprite 6, 7 or 8.
				int pSpriteNum= Mathf.RoundToInt(Random.Range(6f, 8.4f));
				_spriteMesh.Sprite = pSpriteNum;
				_dead = true;
				GameObject.Find("GameManager2").SendMessage("StepOnGuy");
			}
			else
			{
				_spriteMesh.SpriteAnimation.Stop();
				_spriteMesh.Sprite = 3;
				_dead = true;
				GameObject.Find("GameManager2").SendMessage("StepOnDanger");
			}
		}
	}
}
