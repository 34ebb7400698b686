/*
 * Drives the rotating-world mode. The world container spins about x. A random timer spawns
 * characters or buildings, each inside its own container that is rotated about x. Each container
 * then turns forward at its entity's runSpeed and is destroyed when flagged or rotated too far.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
	public Player player;
	public Transform worldContainer;
	public Transform runningCharacter;
	public Transform[] buildings;
	
	int _score;
	
	public fgSpriteTextMesh scoreText;
	
	float _spawnTimer;
	
	float _speed = 10;
	float _startAngle = 40;
	
	List<Transform> _spawnList = new List<Transform>();

	void Start ()
	{
		
	}

	void Update ()
	{
		worldContainer.Rotate(-Vector3.right * _speed * Time.deltaTime); 
		
		_spawnTimer -= Time.deltaTime;
		if (_spawnTimer < 0)
		{
			SpawnRandom();
			_spawnTimer = Random.Range(0.5f, 2f);
		}
		
		for (int i=0; i<_spawnList.Count; )
		{
			Entity pEntity = _spawnList[i].GetComponentInChildren<Entity>();
			
			// DeltaAngle gives the signed turn from x back to 0, so x = 40 gives -40 and x = 300
			// gives 60, which passes 45 and removes it.
			float pXRot = Mathf.DeltaAngle(pEntity.transform.parent.rotation.eulerAngles.x, 0);
			
			if (pEntity.destroyMe || pXRot > 45)
			{
				// The index only advances when nothing was removed, so the next item, which shifts
				// into slot i, is not skipped.
				_spawnList.RemoveAt(i);
				Destroy(pEntity.transform.parent.gameObject);
			}
			else
			{
				_spawnList[i].Rotate(Vector3.right * Time.deltaTime * pEntity.runSpeed);
				i++;
			}
		}
		
		scoreText.Text = string.Empty + _score;
		
	}
	
	void SpawnRandom()
	{
		// The integer Range excludes 2, giving lanes -1, 0 or 1.
		int pLane = Random.Range(-1, 2);
		float pRand = Random.value;
		
		if (pRand < 0.5f)
			Spawn(runningCharacter, pLane, _startAngle);
		else
			Spawn(buildings[0], pLane, _startAngle);
	}
	
	public Entity Spawn (Transform pSpawnTransformPrefab, int pLane, float pAngle)
	{
		GameObject pContainer = new GameObject(pSpawnTransformPrefab.name + " Container");
		pContainer.transform.parent = worldContainer; 
		pContainer.transform.localPosition = Vector3.zero;
		Transform pSpawnTransform = (Transform)Instantiate(pSpawnTransformPrefab);
		pSpawnTransform.parent = pContainer.transform;
		pSpawnTransform.localPosition = Vector3.up * 10;
		pSpawnTransform.localPosition += Vector3.right * pLane * 1.1f;
		// The rotation is set after the child is placed, so the child at local height 10 swings
		// round the world centre to the given angle.
		pContainer.transform.rotation = Quaternion.Euler(pAngle, 0, 0);
		Entity pEntity = pSpawnTransform.GetComponent<Entity>();
		pEntity.lane = pLane;
		
		_spawnList.Add(pContainer.transform);
		
		return pEntity;
	}
	
	public void SpawnFromBuilding(float pAngle, int pLane)
	{
		Spawn(runningCharacter, pLane, pAngle);
	}
	
	public void GiveScore(int pScore)
	{
		_score += pScore;
		// The score is floored at zero, so negative awards never drive it below 0.
		if (_score < 0) _score = 0;
	}
}
