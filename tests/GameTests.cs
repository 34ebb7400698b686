/*
 * Runs the games through Example.Start, Example.Do commands (wait, down, up, mouse, axis) and
 * Host.Step, then checks objects found by name: sprite text and frames, transforms, colors,
 * PlayerPrefs records and console lines, which the constructor sends into _screen. Each test
 * begins with random seed 7, the mouse released and the Highscore and Stomp keys deleted. The
 * assembly attribute runs tests one at a time, as they share the console, PlayerPrefs and
 * Host.objects. Round starts Game2 and clicks past the menu; Play calls Frame until a message
 * shows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the levels as the example does: its builders, its commands, frames of 1/60 s.
public class GameTests
{
	StringWriter _screen = new StringWriter();
	
	public GameTests()
	{
		Console.SetOut(_screen);
		UnityEngine.Random.seed = 7;
		Input.mouseHeld = false;
		PlayerPrefs.DeleteKey("Highscore");
		PlayerPrefs.DeleteKey("Stomp");
	}
	
	static string Text(string pName)
	{
		return GameObject.Find(pName).GetComponent<fgSpriteTextMesh>().Text;
	}
	
	static void Round()
	{
		Example.Start("Game2");
		Example.Do("wait 0.5");
		Example.Do("down");
		Example.Do("up");
	}
	
	// Puts the pointer over the ground at (x, z), as the level's camera sees it.
	static void Aim(float pX, float pZ)
	{
		// pHalf, about 4.62, is half the 60° view's height at depth 8 and spans 240 pixels. On a
		// 320 by 480 screen the width has the same scale, so a camera facing the ground from 8
		// units, centered on z = -0.7, sees the pointer at (x, z). Aim(1, 0) sends mouse 211.96
		// 276.37.
		float pHalf = 8 * Mathf.Tan(30 * Mathf.Deg2Rad);
		Example.Do(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", 160 + pX / pHalf * 240, 240 + (pZ + 0.7f) / pHalf * 240));
	}
	
	static List<GameObject> All(string pName)
	{
		return Host.objects.FindAll(delegate(GameObject o) { return o.name == pName; });
	}
	
	// Steps a frame with the pointer on the foremost target alive (a sprite below pDeadSprite) where
	// the foot may land, else beside the last footprint on the side the balance meter asks for.
	static void Frame(string pTarget, int pDeadSprite)
	{
		List<GameObject> pFeet = All("Footprint(Clone)");
		// BalanceRight showing sends the fallback aim to the left (-1), otherwise to the right.
		float pSide = GameObject.Find("BalanceRight") ? -1 : 1;
		// The next-to-last footprint in object order sets the side rule; with fewer than two
		// footprints pLast is 0.
		float pLast = pFeet.Count > 1 ? pFeet[pFeet.Count - 2].transform.position.x : 0;
		Vector3 pAim = new Vector3(pLast + pSide, 0, -3);
		foreach (GameObject pObject in All(pTarget))
		{
			Vector3 pAt = pObject.transform.position + Vector3.forward * 0.1f;
			// A live target nearer than z 1.5 and ahead of the aim so far replaces it, leaving the
			// one with the largest z. From the second print on, it must lie over 0.4 past pLast on
			// pSide, e.g. x below 1.6 for pLast 2 and pSide -1.
			if (pObject.GetComponent<fgSpriteMesh>().Sprite < pDeadSprite && pAt.z < 1.5f && pAt.z > pAim.z && (pFeet.Count < 2 || (pAt.x - pLast) * pSide > 0.4f))
				pAim = pAt;
		}
		Aim(pAim.x, pAim.z);
		Host.Step(1 / 60f);
	}
	
	void Play(string pTarget, int pDeadSprite, string pText, float pSeconds)
	{
		// Runs at most pSeconds × 60 frames, e.g. 600 for 10 s, stopping as soon as the message
		// shows.
		for (int i = 0; i < pSeconds * 60 && !Shows(pText); i++)
			Frame(pTarget, pDeadSprite);
		Assert.True(Shows(pText));
	}
	
	static bool Shows(string pText)
	{
		return All("MessageText").Exists(delegate(GameObject o) { return o.GetComponent<fgSpriteTextMesh>().Text == pText; });
	}
	
	static bool Squashed(string pName, int pDeadSprite)
	{
		return All(pName).Exists(delegate(GameObject o) { return o.GetComponent<fgSpriteMesh>().Sprite >= pDeadSprite; });
	}
	
	static float Seconds()
	{
		// The timer text reads seconds:hundredths, so "59:90" becomes 59.9.
		return float.Parse(Text("Time").Replace(':', '.'), CultureInfo.InvariantCulture);
	}
	
	[Fact]
	public void SplashLoadsGame2UnderTheLoadingScreen()
	{
		Example.Start("Splash");
		Example.Do("wait 2.4");
		// At 2.4 s nothing is loaded or drawn; by 2.6 s GameManager2 exists and the draw calls
		// include a black 320 by 480 rectangle and a 320 by 240 image at y 120.
		Assert.Null(GameObject.Find("GameManager2"));
		Assert.DoesNotContain("GUI.DrawTexture", _screen.ToString());
		Example.Do("wait 0.2");
		Assert.NotNull(GameObject.Find("GameManager2"));
		Assert.Contains("GUI.DrawTexture (x:0.00, y:0.00, width:320.00, height:480.00) RGBA(0.000, 0.000, 0.000, 1.000)", _screen.ToString());
		Assert.Contains("GUI.DrawTexture (x:0.00, y:120.00, width:320.00, height:240.00)", _screen.ToString());
	}
	
	[Fact]
	public void MenuShowsTheRecordsAndStartsARoundOnAClick()
	{
		PlayerPrefs.SetFloat("Highscore", 12000);
		PlayerPrefs.SetInt("Stomp", 3);
		Example.Start("Game2");
		Example.Do("wait 0.5");
		Assert.Equal("CLICK TO START!", Text("Start"));
		Assert.Equal("12000", Text("BestScore"));
		Assert.Equal("3", Text("BestStomp"));
		Assert.Equal("0", Text("LastScore"));
		// Holding the button half a second leaves the menu up; the round begins only after the
		// release.
		Example.Do("down");
		Example.Do("wait 0.5");
		Assert.NotNull(GameObject.Find("Start"));
		Example.Do("up");
		Example.Do("wait 0.1");
		Assert.Null(GameObject.Find("Start"));
		Assert.Equal("59:90", Text("Time"));
		Assert.Contains("Ad banner hidden", _screen.ToString());
		Assert.DoesNotContain("Ad banner shown", _screen.ToString());
		Assert.Contains("Sound: gameon", _screen.ToString());
		
		// The platform is set back before the assert, so a failure doesn't leave later tests on
		// the handheld text.
		Application.platform = RuntimePlatform.IPodTouchPlayer;
		Example.Start("Game2");
		Example.Do("wait 0.1");
		Application.platform = RuntimePlatform.WindowsPlayer;
		Assert.Equal("TAP TO START!", Text("Start"));
	}
	
	[Fact]
	public void TheShoeFollowsThePointerAndStompsWhenTheBalanceIsFull()
	{
		Round();
		Aim(1, 0);
		Example.Do("wait 1");
		GameObject pFirst = All("Footprint(Clone)")[0];
		Assert.Equal(1, pFirst.transform.position.x, 1);
		Assert.Equal(0, pFirst.transform.position.z, 1);
		Assert.Null(GameObject.Find("BalanceLeft"));
		Assert.Equal(0.5f, GameObject.Find("BalanceRight").transform.localScale.x, 1);
		Assert.DoesNotContain("Sound: stomp", _screen.ToString());
		
		// The stomp falls between 1 s and 2.15 s after aiming; the camera is off -0.7 while the
		// flash shows and back there half a second after the next aim.
		Example.Do("wait 1.15");
		Assert.Contains("Sound: stomp", _screen.ToString());
		Assert.True(GameObject.Find("Flash").GetComponent<fgSpriteMesh>().SpriteColor.a > 0);
		Assert.NotEqual(-0.7f, Camera.main.transform.position.z);
		Assert.Equal(2, All("Footprint(Clone)").Count);
		
		Aim(2, 0);
		Example.Do("wait 0.5");
		Assert.InRange(pFirst.GetComponent<fgSpriteMesh>().Sprite, 0, 1);
		Assert.True(pFirst.transform.position.z < -0.5f);
		Assert.Equal(2, All("Footprint(Clone)")[1].transform.position.x, 1);
		Assert.Null(GameObject.Find("BalanceRight"));
		Assert.Equal(-0.7f, Camera.main.transform.position.z);
	}
	
	[Fact]
	public void AStompSquashesTheGuysUnderTheShoeAndScores()
	{
		Round();
		Play("Guy(Clone)", 6, "RECORD STOMP!", 10);
		int pCount = PlayerPrefs.GetInt("Stomp");
		Assert.True(pCount > 0);
		// The score is the stomp count squared times 1000, e.g. 3 guys give "9000".
		Assert.Equal(string.Empty + pCount * pCount * 1000, Text("Score"));
		Assert.Contains("Sound: record", _screen.ToString());
		Assert.True(Shows(pCount + "!"));
		Assert.True(Squashed("Guy(Clone)", 6));
		Example.Do("wait 0.2");
		Assert.True(Shows("New Record!"));
	}
	
	[Fact]
	public void AHazardUnderTheShoeCostsFiveSecondsAndTheStep()
	{
		Round();
		// Steps up to 2400 frames (40 s) until some hazard shows frame 3 or higher.
		for (int i = 0; i < 40 * 60 && !Squashed("Danger(Clone)", 3); i++)
			Frame("Danger(Clone)", 3);
		float pTime = Seconds();
		string pScore = Text("Score");
		Example.Do("wait 0.5");
		Assert.Contains("WATCH OUT!", _screen.ToString());
		// The wait takes 0.5 s and the hazard 5 more: 40.2 before reads about 34.7 after.
		Assert.Equal(pTime - 5.5f, Seconds(), 1);
		Assert.Equal(pScore, Text("Score"));
		Assert.Equal(0, GameObject.Find("Flash").GetComponent<fgSpriteMesh>().SpriteColor.g);
	}
	
	[Fact]
	public void AFootOnTheWrongSideOfTheLastCostsTenSeconds()
	{
		Round();
		Aim(0, -3);
		Example.Do("wait 2.2");
		Aim(-1, -3);
		Example.Do("wait 1.5");
		float pTime = Seconds();
		Example.Do("wait 1");
		Assert.True(Shows("KEEP YOUR BALANCE!"));
		// The 1 s wait plus the 10 s penalty: 50 before reads 39 after.
		Assert.Equal(pTime - 11, Seconds(), 1);
		Assert.Contains("Sound: hurt", _screen.ToString());
	}
	
	[Fact]
	public void TheRoundEndsWhenTheTimeRunsOut()
	{
		Round();
		Play("Guy(Clone)", 6, "TIMES UP!", 65);
		Assert.Equal("00:00", Text("Time"));
		Assert.Contains("Sound: gameover", _screen.ToString());
		Assert.True(PlayerPrefs.GetFloat("Highscore") > 0);
		Example.Do("wait 1.3");
		Assert.Null(GameObject.Find("Start"));
		Example.Do("wait 0.2");
		Assert.Equal("CLICK TO START!", Text("Start"));
		Assert.Equal(string.Empty + PlayerPrefs.GetFloat("Highscore"), Text("BestScore"));
		Assert.NotEqual("0", Text("LastScore"));
		// With the Stomp key deleted in the constructor, this round's stomp count is the record.
		Assert.Equal(Text("BestStomp"), Text("LastStomp"));
		Assert.Contains("Ad banner shown", _screen.ToString());
	}
	
	[Fact]
	public void TheTimerShowsMoreThanAMinute()
	{
		Round();
		// Adds 15 s to the 60 s start, and the timer then shows 74 seconds rather than rolling
		// over into minutes.
		GameObject.Find("GameManager2").SendMessage("AddTime", 15f);
		Example.Do("wait 0.1");
		Assert.StartsWith("74:", Text("Time"));
	}
	
	[Fact]
	public void AMessageScalesInDriftsForwardFadesAndGoes()
	{
		Example.Start("Game2");
		GameObject.Find("GameManager2").GetComponent<GameManager2>().ShowMessage("HELLO", 2, Vector3.zero);
		Example.Do("wait 0.5");
		fgSpriteTextMesh pText = All("MessageText")[0].GetComponent<fgSpriteTextMesh>();
		Assert.Equal("HELLO", pText.Text);
		Assert.Equal(2, pText.transform.localScale.x, 2);
		float pZ = pText.transform.position.z;
		Assert.True(pZ > 0);
		Assert.Equal(1, pText.Colors[0].a);
		Example.Do("wait 1");
		Assert.True(pText.transform.position.z > pZ);
		Assert.InRange(pText.Colors[0].a, 0.4f, 0.8f);
		Assert.Equal(pText.Colors[0].a, pText.Colors[1].a);
		Assert.Equal(0.8f, pText.Colors[1].g);
		Example.Do("wait 0.7");
		Assert.Empty(All("MessageText"));
	}
	
	[Fact]
	public void TheRunnerScoresWhatThePlayerTouches()
	{
		Example.Start("Game");
		GameManager pManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		Transform pPlayer = GameObject.Find("Player").transform;
		Example.Do("axis Horizontal 1");
		Example.Do("wait 1.5");
		Assert.Equal(1.1f, pPlayer.position.x, 1);
		Assert.InRange(GameObject.Find("Rotator").transform.rotation.eulerAngles.z, 130, 140);
		
		Entity pBuilding = pManager.Spawn(pManager.buildings[0], 1, 15);
		Host.Step(1 / 60f);
		List<GameObject> pRunners = All("RunningCharacter(Clone)");
		// The newest runner's parent is tilted 3 degrees (±0.1) past the building's about x.
		Assert.InRange(pRunners[pRunners.Count - 1].transform.parent.rotation.eulerAngles.x - pBuilding.transform.parent.rotation.eulerAngles.x, 2.9f, 3.1f);
		Example.Do("wait 3");
		Assert.Equal("1500", Text("Score"));
		Assert.Single(All("BloodSplatter(Clone)"));
		Assert.DoesNotContain(All("RunningCharacter(Clone)"), delegate(GameObject o) { return o.transform.position.z < 2; });
		Assert.True(GameObject.Find("Camera").transform.position.z < -8);
		Assert.True(pBuilding);
		
		Example.Do("axis Horizontal 0");
		Example.Do("mouse 10 240");
		Example.Do("down");
		Example.Do("wait 1.5");
		Assert.Equal(-1.1f, pPlayer.position.x, 1);
		Example.Do("wait 12");
		Assert.False(pBuilding);
	}
}
