using UnityEngine;

public class Building : Entity
{
	Transform _player;
	bool _hasSpawned;
	
	protected override void Init()
	{
		_player = GameObject.Find("Player").transform;
	}
	
	protected override void InternalUpdate()
	{
		float pDist = Vector3.Distance(_player.transform.position, transform.position);
		if (pDist < 3f && !_hasSpawned)
		{
			// Spawns only once per building, the first time the player comes within 3 units, using
			// the container's angle about x plus 3 as the angle.
			_gameManager.SpawnFromBuilding(transform.parent.rotation.eulerAngles.x + 3f, lane);
			_hasSpawned = true;
		}
	}
	
	protected override void OnPlayerCollision ()
	{
		GiveScore(1000);
	}
}
