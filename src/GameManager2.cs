/*
 * Runs the stomping game. A balance value swings toward zero, and each crossing fires Step. Step
 * invokes StopStep after 0.11 s, which lays the shoe and flips sides, and CheckStep after 0.3 s.
 * CheckStep scores the stomps that Guy objects reported through StepOnGuy and StepOnDanger in
 * between. A 60-second clock runs down and is extended or cut by results, while spawn rate, ground
 * speed and allowed dangers grow. When time ends, the GameOver coroutine returns to the menu, and
 * a press then release there calls Reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager2 : MonoBehaviour
{
	public Color flashColorRegular = Color.white;
	public Color flashColorDamage = Color.red;
	public Transform footprint;
	public Transform guy;
	public Transform danger;
	public Transform message;
	
	public fgSpriteMesh flash;
	float _flashVal;
	
	float _spawnTimer;
	
	Vector3 _stompPos = Vector3.zero;
	/// <summary>
	/// GroundSpeed and GuySpeed are static so each Guy can read them every frame.
	/// </summary>
	public static float GroundSpeed;
	float _wantedGroundSpeed;
	public static float GuySpeed;
	
	public Material scrollMaterial;
	
	List<fgSpriteMesh> _shoes = new List<fgSpriteMesh>();
	
	/// <summary>
	/// _balanceSide is +1 or -1, and _balance runs from the opposite end toward it. For example,
	/// from -1 at 0.5 per second and speed 1, it passes 0 after about 2 s.
	/// </summary>
	int _balanceSide;
	float _balanceSpeed = 0.5f;
	float _balance;
	
	public Color balanceMinColor = Color.white;
	public Color balanceMaxColor = Color.red;
	
	bool _showRecord = true;
	
	public fgSpriteMesh balanceLeft;
	public fgSpriteMesh balanceRight;
	
	float _animBalance;
	
	bool _gameOver;
	bool _firstRun;
	
	fgSpriteMesh _nextShoe;
	
	public fgSpriteTextMesh timeText;
	float _time;
	
	public fgSpriteTextMesh scoreText;
	float _score;
	
	int _guyStepCounter;
	
	public fgSpriteTextMesh messageText;
	
	GameObject guyContainer;
	
	int _numDangers;
	float _allowedDangers;
	
	public fgSpriteTextMesh bestScoreText;
	public fgSpriteTextMesh lastScoreText;
	public fgSpriteTextMesh bestStompText;
	public fgSpriteTextMesh lastStompText;
	public fgSpriteTextMesh startText;
	
	bool _ouch;
	bool _offbalance;
	
	int _sessionStompRecord;
	
	bool _tapDown;
	float _spawnSpeed;
	
	bool _canPlay = true;
	bool _canStep = true;
	
	public Transform hud;
	public Transform menu;
	
	public AudioClip[] sndHurt;
	public AudioClip[] sndCombo;
	public AudioClip[] sndRecord;
	public AudioClip[] sndGameOn;
	public AudioClip[] sndGameOver;
	public AudioClip[] sndGuy;

	// Use this for initialization
	void Start ()
	{
		// Reset builds the first shoe, but _gameOver keeps play off so the menu shows first.
		Reset();
		_gameOver = true;
		_firstRun = true;
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.IPodTouchPlayer)
			startText.Text = "TAP TO START!";
		else
			startText.Text = "CLICK TO START!";
	}
	
	void Reset()
	{
		GroundSpeed = _wantedGroundSpeed = 1;
		GuySpeed = 1;
		
		scrollMaterial.mainTextureOffset = Vector2.zero;
		
		_balanceSide = 1;
		_balance = -1;
		
		foreach (fgSpriteMesh pShoe in _shoes)
		{
			Destroy(pShoe.gameObject);	
		}
		_shoes = new List<fgSpriteMesh>();
		
		_time = 60;
		_score = 0;
		_guyStepCounter = 0;
		
		_spawnTimer = 0;
		
		if (guyContainer != null)
			Destroy(guyContainer);
		
		guyContainer = new GameObject("GuyContainer");

		if (_nextShoe != null)
		{
			Destroy(_nextShoe.gameObject);
			_nextShoe = null;
		}
		
		_nextShoe = SpawnNewShoe();
		
		_numDangers = 0;
		_allowedDangers = 0;
		
		_showRecord = true;
		_canPlay = true;
		
		_sessionStompRecord = 0;
		
		_spawnSpeed = 0.5f;
		
		_canStep = true;
	}

	// Update is called once per frame
	void Update ()
	{
		GroundSpeed = Mathf.Lerp(GroundSpeed, _wantedGroundSpeed, Time.deltaTime * 5);
		
		// The ground texture scrolls at GroundSpeed/5 per second, while shoes move at
		// GroundSpeed*2 units per second.
		scrollMaterial.mainTextureOffset = new Vector2(scrollMaterial.mainTextureOffset.x, scrollMaterial.mainTextureOffset.y - Time.deltaTime * (GroundSpeed/5));
		
		for (int i=0; i<_shoes.Count; )
		{
			if (_shoes[i].transform.position.z < -10f)
			{
				Destroy(_shoes[i].gameObject);
				_shoes.RemoveAt(i);
			}
			else
			{
				_shoes[i].transform.Translate(-Vector3.forward * Time.deltaTime * (GroundSpeed * 2), Space.World);
				i++;
			}
		}
		
		if (_gameOver)
		{
			if (_firstRun)
				AdMobPlugin.instance.Hide();
			else
				AdMobPlugin.instance.Show();
			
			hud.gameObject.SetActiveRecursively(false);
			menu.gameObject.SetActiveRecursively(true);
			
			bestScoreText.Text = string.Empty + Mathf.Round(PlayerPrefs.GetFloat("Highscore", 0));
			lastScoreText.Text = string.Empty + Mathf.Round(_score);
			bestStompText.Text = string.Empty + PlayerPrefs.GetInt("Stomp", 0);
			lastStompText.Text = string.Empty + _sessionStompRecord;
				
			
			// Start needs a release that follows a press seen in the menu, so a release carried
			// over from play does not restart at once.
			if (Input.GetMouseButtonUp(0)) 
			{
				if (_tapDown)
				{
					Reset();
					_gameOver = false;
					_firstRun = false;
					fgAudio.Play(sndGameOn);
				}
				_tapDown = false;
			}
			
			if (Input.GetMouseButtonDown(0))
			{
				_tapDown = true;
			}
		}
		else
		{
			AdMobPlugin.instance.Hide();
			hud.gameObject.SetActiveRecursively(true);
			menu.gameObject.SetActiveRecursively(false);
		
			// Once time runs out, play stops here while the GameOver coroutine runs.
			if (!_canPlay) return;
			
			if (_showRecord && _score > PlayerPrefs.GetFloat("Highscore", 0))
			{
				ShowMessage("New Record!", 1.5f, Vector3.forward * 0.5f);
				Invoke("PlayRecordSound", 0.1f);
				_showRecord = false;
			}
		
			_spawnTimer -= Time.deltaTime;
			if (_spawnTimer <= 0)
			{
				SpawnRandom();
				// Starting at 0.5 and losing 0.018 per second, the gap reaches its 0.085 floor
				// after about 23 s.
				_spawnTimer = Random.Range(_spawnSpeed, _spawnSpeed + 0.05f);
			}
		
			_balance += (Time.deltaTime * _balanceSpeed * _balanceSide) * GroundSpeed;
		
			// This is 0 at either end of the swing and 1 as the step fires. It scales the visible
			// bar and sets its colour.
			_animBalance = 1 - (Mathf.Abs(_balance));
		
			if (_balanceSide == 1)
			{
				balanceRight.gameObject.SetActiveRecursively(true);
				balanceLeft.gameObject.SetActiveRecursively(false);
				
				balanceRight.transform.localScale = new Vector3(_animBalance, 1, 1);
			}
			else
			{
				balanceRight.gameObject.SetActiveRecursively(false);
				balanceLeft.gameObject.SetActiveRecursively(true);
				
				balanceLeft.transform.localScale = new Vector3(_animBalance, 1, 1);
			}
		
			Color pColor = Color.Lerp(balanceMinColor, balanceMaxColor, _animBalance);
		
			balanceLeft.SpriteColor = pColor;
			balanceRight.SpriteColor = pColor;
		
			// _canStep stays false from Step until StopStep, so the 0.11 s during which _balance
			// overshoots zero fires only one step.
			if ((_balance > 0 && _balanceSide == 1) || (_balance < -0 && _balanceSide == -1))
			{
				if (_canStep)
					Step();
			}
		
			if (_nextShoe != null)
			{
				RaycastHit pHit = new RaycastHit();
			
				// Only the Ground layer is hit within 100 units. On touch devices the shoe sits 2
				// units ahead of the finger.
				if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out pHit, 100, 1 << LayerMask.NameToLayer("Ground")))
				{
					_nextShoe.transform.position = pHit.point + Vector3.up * 0.01f;
					if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.IPodTouchPlayer)
						_nextShoe.transform.position += Vector3.forward * 2f;
				}
		
				// Alpha is 0.35 at the moment of the step and reaches 0 once |_balance| is 0.7 or
				// more.
				_nextShoe.SpriteColor = new Color(0.5f, 0.5f, 0.5f, (0.7f - Mathf.Abs(_balance))/2f);
			}
		
			_time -= Time.deltaTime;
			_time = Mathf.Max(0, _time);
		
			timeText.Text = string.Empty + FormatSeconds(_time);
		
			// Clearing _canPlay makes this block run only once.
			if (_time <= 0)
			{
				_canPlay = false;
				StartCoroutine("GameOver");
				if (_score > PlayerPrefs.GetFloat("Highscore", 0))
				{
					PlayerPrefs.SetFloat("Highscore", _score);
				}
				
				_wantedGroundSpeed = 0;
			}
		
			scoreText.Text = string.Empty + Mathf.Round(_score);
		
			_spawnSpeed -= Time.deltaTime * 0.018f;
			_spawnSpeed = Mathf.Max(0.085f, _spawnSpeed);
			
			_wantedGroundSpeed += Time.deltaTime * 0.015f;
			GuySpeed += Time.deltaTime * 0.004f;
			
			// The floor of this value caps live dangers, so the first is allowed after about 14.3
			// s.
			_allowedDangers += Time.deltaTime * 0.07f;
		}
	}
	
	IEnumerator GameOver()
	{
		yield return new WaitForSeconds(0.5f);
		ShowMessage("TIMES UP!", 1.5f, -Vector3.forward * 1.5f);
		fgAudio.Play(sndGameOver);
		yield return new WaitForSeconds(1.5f);
		_gameOver = true;
	}
	
	void StopStep()
	{
		// Messages without an explicit position appear at this stomp point.
		_stompPos = _nextShoe.transform.position;
		
		Flash(flashColorRegular, 0.15f);
		
		if (_balanceSide == 1) {
			_balanceSide = -1;
			_balance = 1;
		}
		else
		{
			_balanceSide = 1;
			_balance = -1;
		}
		
		// The shoe just laid must not cross the previous shoe. After flipping to -1 it must not
		// lie to its right, and after flipping to +1 not to its left.
		if (_shoes.Count > 0)
		{
			if (_balanceSide == -1)
			{
				if (_nextShoe.transform.position.x > _shoes[_shoes.Count-1].transform.position.x)
				{
					OffBalance();
				}
			}
			else
			{
				if (_nextShoe.transform.position.x < _shoes[_shoes.Count-1].transform.position.x)
				{
					OffBalance();
				}
			}
		}
		
		_shoes.Add(_nextShoe);
		// The new shoe is created after the flip, so its sprite, tilt and collider scale follow
		// the new side.
		_nextShoe = SpawnNewShoe();
		
		_canStep = true;
	}
	
	void CheckStep()
	{
		if (_guyStepCounter > 0 && !_ouch && !_offbalance)
		{
			float pModifier = 1000f;
			// The integer expression equals the counter squared. For example, 3 guys give 9 times
			// 1000 = 9000 points and 9000/50000 = 0.18 s extra time.
			float pStompScore = (_guyStepCounter * _guyStepCounter * _guyStepCounter/_guyStepCounter) * pModifier;
			AddScore(pStompScore);
			AddTime(pStompScore/(pModifier * 50f));
			ShowMessage(_guyStepCounter + "!", 1 + (_guyStepCounter/5f));
			Invoke("PlayGuySound", 0);
			if (_guyStepCounter > PlayerPrefs.GetInt("Stomp", 0))
			{
				ShowMessage("RECORD STOMP!", 1.5f, Vector3.forward * 0.5f);
				PlayerPrefs.SetInt("Stomp", _guyStepCounter);
				Invoke("PlayRecordSound", 0.1f);
			}
			else
			{
				Invoke("PlayComboSound", 0.1f);
			}
			
			if (_guyStepCounter > _sessionStompRecord)
			{
				_sessionStompRecord = _guyStepCounter;
			}
		}
		
		// Being off balance outranks a danger hit, and either one stops the stomp from scoring at
		// all.
		if (_offbalance)
		{
			ShowMessage("KEEP YOUR BALANCE!", 1.5f, Vector3.forward * 0.5f);
			Invoke("PlayHurtSound", 0.1f);
			AddTime(-10f);
		}
		else if (_ouch)
		{
			AddTime(-5f);
			ShowMessage("WATCH OUT!", 1f);
			Invoke("PlayHurtSound", 0.1f);
		}
		
		
		_ouch = false;
		_offbalance = false;
		
		_guyStepCounter = 0;
	}
	
	void PlayHurtSound()
	{
		fgAudio.Play(sndHurt);
	}
	
	void PlayComboSound()
	{
		fgAudio.Play(sndCombo);
	}
	
	void PlayRecordSound()
	{
		fgAudio.Play(sndRecord);
	}
	
	void PlayGuySound()
	{
		fgAudio.Play("guy", sndGuy);
	}
	
	void SpawnRandom()
	{
		float pRand = Random.value;
		Transform pSpawn = null;
		// A guy spawns 90% of the time. Otherwise a danger spawns only while under the allowed
		// count, else nothing spawns this tick.
		if (pRand < 0.9)
		{
			pSpawn = (Transform)Instantiate(guy);
		}
		else if (_numDangers < Mathf.Floor(_allowedDangers))
		{
			pSpawn = (Transform)Instantiate(danger);
		}
		
		if (pSpawn != null)
		{
			pSpawn.transform.parent = guyContainer.transform;
			// Guys start at z -3.8, and Guy destroys them beyond z 2.6 or below -4.
			pSpawn.transform.position = new Vector3(Random.Range(-3f, 3f), 0, -3.8f);
		}
		
		
		float pRand2 = Random.value;
		if (pRand2 < 0.2f && !fgAudio.IsSoundPlaying("guy"))
		{
			Invoke("PlayGuySound", 0.5f);
		}
	}
	
	fgSpriteMesh SpawnNewShoe()
	{
		// The shoe is parked at height 1000 until Update's raycast moves it. The float Range tilts
		// it 0..10 degrees one way or the other, depending on _balanceSide.
		Transform pEntity = (Transform)Instantiate(footprint, Vector3.up * 1000, Quaternion.Euler(90, 0, Random.Range(0, _balanceSide * 10)));
		fgSpriteMesh pMesh = pEntity.GetComponent<fgSpriteMesh>();
		pMesh.SendMessage("SetColliderScale", _balanceSide);
		
		if (_balanceSide == 1)
			pMesh.Sprite = 2;
		else
			pMesh.Sprite = 3;
		
		return pMesh;
	}
	
	
	void Step()
	{
		_canStep = false;
		_nextShoe.SendMessage("Step");
		Invoke("CheckStep", 0.3f);
		Invoke("StopStep", 0.11f);
	}
	
	void OffBalance()
	{
		Flash(flashColorDamage, 0.33f);
		_offbalance = true;
	}
	
	void AddScore(float pScore)
	{
		_score += pScore;
	}
	
	void AddTime(float pTime)
	{
		_time += pTime;
	}
	
	public void StepOnGuy()
	{
		_guyStepCounter++;
	}
	
	public void StepOnDanger()
	{
		Flash(flashColorDamage, 0.33f);
		_ouch = true;
	}
	
	public void ShowMessage(string pMessage, float pSize)
	{
		ShowMessage(pMessage, pSize, _stompPos);
	}
	
	public void ShowMessage(string pMessage, float pSize, Vector3 pPos)
	{
		Transform pEntity = (Transform)Instantiate(message, pPos, Quaternion.identity);
		GameMessage pMsg = pEntity.gameObject.GetComponent<GameMessage>();
		pMsg.ShowMessage(pMessage, pSize);
	}
	
	public void AddDanger()
	{
		_numDangers++;
	}
	
	public void RemoveDanger()
	{
		_numDangers--;
	}
	
	public void Flash(Color pColor, float pAlpha)
	{
		// Stops tweens on this object, ramps flash alpha from its current value to pAlpha over 0.1
		// s, then StopFlash fades it to 0 over 0.1 s.
		iTween.Stop(gameObject);
		flash.SpriteColor = new Color(pColor.r, pColor.g, pColor.b, _flashVal);
		iTween.ValueTo(gameObject, iTween.Hash("from", _flashVal, "to", pAlpha, "easetype", iTween.EaseType.linear, "time", 0.1f, "onupdate", "OnFlashValChanged", "oncomplete", "StopFlash", "onupdatetarget", gameObject, "oncompletetarget", gameObject));			
	}
	
	public void StopFlash()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", _flashVal, "to", 0f, "easetype", iTween.EaseType.linear, "time", 0.1f, "onupdate", "OnFlashValChanged", "onupdatetarget", gameObject));	
	}
	
	public void OnFlashValChanged(float pVal)
	{
		_flashVal = pVal;
		flash.SpriteColor = new Color(flash.SpriteColor.r, flash.SpriteColor.g, flash.SpriteColor.b, pVal);
	}
	
	public void Shake()
	{
		iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", Vector3.one*0.33f, "time", 0.33f, "islocal", true));
	}
	
	string FormatSeconds(float elapsed)
	{
		// Truncates to hundredths. For example, 12.345 gives 1234, shown as "12:34".
		int pTotalHundredths = (int)(elapsed * 100);
	    int pSeconds = pTotalHundredths / 100;
		int pHundredths = pTotalHundredths % 100;
		
		return string.Format("{0:00}:{1:00}", pSeconds, pHundredths);
	}
}
