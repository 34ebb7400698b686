/*
 * A runner whose runSpeed eases toward 5 by 0.5*deltaTime each frame, which GameManager reads to
 * turn its container. It picks "run" (75%) or "lookback" every 0.1 to 1 s. Hitting the player
 * awards 500, leaves a splatter and sets destroyMe so GameManager removes it.
 */
using UnityEngine;

public class RunningCharacter : Entity
{
	public enum Mode
	{
		Running
	}
	
	fgSpriteMesh _spriteMesh;
	public Transform bloodSplatter;
	
	float _animationTimer;
	
	Mode _mode;
	
	protected override void Init ()
	{
		_spriteMesh = GetComponent<fgSpriteMesh>();
		_animationTimer = Random.Range(0.1f, 1f);	
		
		// This is slower than Entity's 3.3, so lane changes ease in more gently.
		_xSpeed = 0.5f;
	}

	protected override void InternalUpdate()
	{
		runSpeed = Mathf.Lerp(runSpeed, 5, Time.deltaTime * 0.5f);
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
	
	void PlayAnimation(string pName)
	{
		if (_spriteMesh.SpriteAnimation.CurrentAnimationID != pName)
			_spriteMesh.SpriteAnimation.Play(pName);
	}
	
	protected override void OnPlayerCollision()
	{
		GiveScore(500);
		Instantiate(bloodSplatter, transform.position, Quaternion.Euler(-90, 0, 0));
		destroyMe = true;
	}
}
