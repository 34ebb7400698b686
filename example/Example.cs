// The start: plays Unity's part. It builds each level's objects as its scene would hold them, with
// blank placeholder art, reads commands (mouse X Y, down, up, axis NAME VALUE, wait SECONDS), steps
// frames of 1/60 s and after each wait prints the time and every active text mesh.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Example
{
	public static void Main(string[] pArgs)
	{
		Start(pArgs.Length > 0 ? pArgs[0] : "Splash");
		string pLine;
		while ((pLine = Console.In.ReadLine()) != null)
			Do(pLine);
	}

	public static void Start(string pLevel)
	{
		Host.levels["Splash"] = Splash;
		Host.levels["Game2"] = Game2;
		Host.levels["Game"] = Game;
		Application.LoadLevel(pLevel);
	}

	public static void Do(string pCommand)
	{
		string[] pWords = pCommand.Split(' ');
		switch (pWords[0])
		{
		case "mouse":
			Input.mousePosition = new Vector3(Number(pWords[1]), Number(pWords[2]), 0);
			break;
		case "down":
		case "up":
			Input.mouseHeld = pWords[0] == "down";
			Host.Step(1 / 60f);
			break;
		case "axis":
			Input.axes[pWords[1]] = Number(pWords[2]);
			break;
		case "wait":
			for (int i = Mathf.RoundToInt(Number(pWords[1]) * 60); i > 0; i--)
				Host.Step(1 / 60f);
			Console.WriteLine("t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
			foreach (GameObject pObject in Host.objects)
			{
				fgSpriteTextMesh pText = pObject.GetComponent<fgSpriteTextMesh>();
				if (pObject.active && pText != null && pText.Text != string.Empty)
					Console.WriteLine("  " + pObject.name + ": " + pText.Text);
			}
			break;
		}
	}

	static float Number(string pText)
	{
		return float.Parse(pText, CultureInfo.InvariantCulture);
	}

	static void Splash()
	{
		new GameObject("Splash").AddComponent<Splash>();
		fgLoadingScreen pLoading = new GameObject("LoadingScreen").AddComponent<fgLoadingScreen>();
		pLoading.bgTexture = new Texture2D(160, 120, TextureFormat.ARGB32, false);
		pLoading.desiredScreenHeight = 240;
	}

	// The camera looks down on the ground, so the pointer reaches x -3 to 3 and z -5.3 to 3.9.
	static void Game2()
	{
		new GameObject("AdMob").AddComponent<AdMobPlugin>();
		GameObject pCamera = Make("Camera", null, new Vector3(0, 8, -0.7f));
		pCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
		pCamera.AddComponent<Camera>();
		GameObject pGround = Make("Ground", null, new Vector3(0, -0.5f, 0));
		pGround.layer = LayerMask.NameToLayer("Ground");
		Box(pGround, new Vector3(20, 1, 20));
		GameManager2 pManager = new GameObject("GameManager2").AddComponent<GameManager2>();
		pManager.scrollMaterial = pGround.AddComponent<Renderer>().material;
		pManager.flash = Sprite(Make("Flash", null, Vector3.zero));
		pManager.balanceLeft = Sprite(Make("BalanceLeft", null, Vector3.zero));
		pManager.balanceRight = Sprite(Make("BalanceRight", null, Vector3.zero));
		pManager.hud = new GameObject("Hud").transform;
		pManager.timeText = Text("Time", pManager.hud);
		pManager.scoreText = Text("Score", pManager.hud);
		pManager.menu = new GameObject("Menu").transform;
		pManager.startText = Text("Start", pManager.menu);
		pManager.bestScoreText = Text("BestScore", pManager.menu);
		pManager.lastScoreText = Text("LastScore", pManager.menu);
		pManager.bestStompText = Text("BestStomp", pManager.menu);
		pManager.lastStompText = Text("LastStomp", pManager.menu);
		
		GameObject pFootprint = new GameObject("Footprint");
		Shoe pShoe = pFootprint.AddComponent<Shoe>();
		pShoe._spriteMesh = Sprite(pFootprint);
		pShoe.shoeContainer = Make("ShoeContainer", pFootprint.transform, Vector3.zero).transform;
		Sprite(pShoe.shoeContainer.gameObject);
		pShoe.colliderContainer = Make("ColliderContainer", pFootprint.transform, Vector3.zero).transform;
		pShoe.colliderContainer.gameObject.layer = LayerMask.NameToLayer("Shoe");
		Box(pShoe.colliderContainer.gameObject, new Vector3(0.8f, 1.4f, 1));
		pShoe.sndStomp = Clips("stomp", 0.3f);
		pManager.footprint = Prefab(pFootprint);
		pManager.guy = GuyPrefab("Guy", false);
		pManager.danger = GuyPrefab("Danger", true);
		
		GameObject pMessage = new GameObject("Message");
		fgSpriteTextMesh pText = Text("MessageText", pMessage.transform);
		pText.Colors = new Color[] { Color.white, new Color(1, 0.8f, 0, 1) };
		pMessage.AddComponent<GameMessage>().container = pText.transform;
		pManager.message = Prefab(pMessage);
		
		pManager.sndHurt = Clips("hurt", 0.4f);
		pManager.sndCombo = Clips("combo", 0.6f);
		pManager.sndRecord = Clips("record", 1);
		pManager.sndGameOn = Clips("gameon", 1);
		pManager.sndGameOver = Clips("gameover", 1.5f);
		pManager.sndGuy = Clips("guy", 1.2f);
	}

	static Transform GuyPrefab(string pName, bool pDanger)
	{
		GameObject pGuy = new GameObject(pName);
		pGuy.AddComponent<Guy>().danger = pDanger;
		Running(pGuy);
		Box(pGuy, new Vector3(0.5f, 1, 0.5f));
		return Prefab(pGuy);
	}

	// The world turns under the player, who stands on top of it at y 10.
	static void Game()
	{
		GameObject pCamera = Make("Camera", null, new Vector3(0, 13, -6));
		pCamera.transform.rotation = Quaternion.Euler(20, 0, 0);
		pCamera.AddComponent<GameCamera>().Zoom = 0.3f;
		Make("Rotator", null, Vector3.zero).AddComponent<RotateTest>().rotate = new Vector3(0, 0, 90);
		GameManager pManager = new GameObject("GameManager").AddComponent<GameManager>();
		pManager.worldContainer = new GameObject("World").transform;
		pManager.scoreText = Text("Score", null);
		GameObject pPlayer = Make("Player", null, new Vector3(0, 10, 0));
		Box(pPlayer, Vector3.one);
		pManager.player = pPlayer.AddComponent<Player>();
		pManager.player.SpriteMesh = Sprite(Make("PlayerSprite", pPlayer.transform, Vector3.zero));
		
		GameObject pBlood = new GameObject("BloodSplatter");
		Sprite(pBlood);
		GameObject pCharacter = new GameObject("RunningCharacter");
		pCharacter.AddComponent<RunningCharacter>().bloodSplatter = Prefab(pBlood);
		Running(pCharacter);
		Box(pCharacter, Vector3.one);
		pManager.runningCharacter = Prefab(pCharacter);
		GameObject pBuilding = new GameObject("Building");
		pBuilding.AddComponent<Building>();
		Sprite(pBuilding);
		Box(pBuilding, new Vector3(1, 2, 1));
		pManager.buildings = new Transform[] { Prefab(pBuilding) };
	}

	static GameObject Make(string pName, Transform pParent, Vector3 pPosition)
	{
		GameObject pObject = new GameObject(pName);
		pObject.transform.parent = pParent;
		pObject.transform.localPosition = pPosition;
		return pObject;
	}

	static Transform Prefab(GameObject pObject)
	{
		Host.Prefab(pObject);
		return pObject.transform;
	}

	static fgSpriteMesh Sprite(GameObject pObject)
	{
		pObject.AddComponent<Renderer>();
		return pObject.AddComponent<fgSpriteMesh>();
	}

	static void Running(GameObject pObject)
	{
		Sprite(pObject).sequences = new fgSpriteMesh.Sequence[] { Sequence("run", 0, 1, 2, 3), Sequence("lookback", 4, 5) };
	}

	static fgSpriteMesh.Sequence Sequence(string pName, params int[] pFrames)
	{
		fgSpriteMesh.Sequence pSequence = new fgSpriteMesh.Sequence();
		pSequence.name = pName;
		pSequence.frames = pFrames;
		return pSequence;
	}

	static fgSpriteTextMesh Text(string pName, Transform pParent)
	{
		return Make(pName, pParent, Vector3.zero).AddComponent<fgSpriteTextMesh>();
	}

	static void Box(GameObject pObject, Vector3 pSize)
	{
		pObject.AddComponent<BoxCollider>().size = pSize;
	}

	static AudioClip[] Clips(string pName, float pLength)
	{
		AudioClip pClip = new AudioClip();
		pClip.name = pName;
		pClip.length = pLength;
		return new AudioClip[] { pClip };
	}
}
