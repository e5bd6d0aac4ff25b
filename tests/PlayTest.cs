/*
 * Plays the game through Game.Start and Game.Run with the host's typed commands, and sends console
 * output to a StringWriter so tests can count printed lines and read object state through
 * Game.Find. Each Play loads a fresh scene, which empties the engine's object list, and opens a
 * new writer. That writer and the engine's lists are static, so the assembly attribute runs the
 * tests one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game played through the example host, as a player types it.
public class PlayTest {
	static StringWriter said;
	/// <summary>
	/// wait 2.1 is 105 frames, just past the 2 s after which the cover test finds the player; the
	/// two sends then call the intro's initial and destroy messages by name, and the intro test
	/// shows that this hands control to the player.
	/// </summary>
	static readonly string[] intro = { "wait 2.1", "send intro initial", "send intro destroy" };
	/// <summary>
	/// Walks right to the ladder at x 7 (1.4 s at the 5 units per second the stick test expects),
	/// climbs for 2 s, steps right onto the ledge spanning x 8 to 12, and stops facing wall A.
	/// </summary>
	static readonly string[] toLedge = { "stick 1 0", "wait 1.4", "stick 0 1", "wait 2", "stick 1 0", "wait 0.2", "stick 0 0", "wait 0.5" };

	static void Play(string scene, params string[] lines) {
		said = new StringWriter();
		Console.SetOut(said);
		Game.Start(scene);
		Run(lines);
	}

	static void Level1(params string[] lines) => Play("1", intro.Concat(lines).ToArray());
	static void Run(params string[] lines) => Array.ForEach(lines, Game.Run);
	/// <summary>
	/// Only a printed line equal to the whole text counts, so a longer line that contains it does
	/// not match; Trim drops a carriage return that Split leaves behind.
	/// </summary>
	static int Heard(string line) => said.ToString().Split('\n').Count(l => l.Trim() == line);
	static GameObject Find(string name) => Game.Find(name);
	static T Get<T>(string name) => Find(name).GetComponent<T>();
	static Vector3 At(string name) => Find(name).transform.position;
	static bool Flag(string name, string flag) => Get<Animator>(name).GetBool(flag);
	static playerControl Player => Get<playerControl>("player");
	/// <summary>
	/// Portal templates stand inactive on each portable wall, so only portals the game has placed
	/// are counted.
	/// </summary>
	static GameObject[] Portals(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

	[Fact]
	public void LogoSetsTheScreenAndOpensTheMenuButTheFinalSceneDoesNot() {
		// wait 1.9 runs 95 frames of 0.02 s, and the menu must not have loaded yet; the next 5
		// frames reach 2 s and must load it.
		Play("Logo", "wait 1.9");
		Assert.Equal(1, Heard("screen 1280x800 fullscreen 60 Hz"));
		Assert.Equal(1.78f, Camera.main.aspect);
		Assert.Equal(0, Heard("scene Menu loads"));
		Run("wait 0.1");
		Assert.Equal(1, Heard("scene Menu loads"));
		Play("3", "wait 3");
		Assert.Equal(0, Heard("screen 1280x800 fullscreen 60 Hz") + Heard("scene Menu loads"));
	}

	[Fact]
	public void StartButtonPlaysMusicRaisesTheListAndTitleAndHidesItself() {
		Play("Menu", "tap start", "wait 3");
		Assert.Equal(1, Heard("sound bgm"));
		// The list holder starts at y -300 and the title at 900, and their raised points are 300
		// and 600; each range accepts a stop up to 5 short.
		Assert.InRange(At("levelList").y, 295, 300);
		Assert.InRange(At("titleText").y, 600, 605);
		Assert.Null(Find("words"));
		Assert.Null(Find("start"));
	}

	[Fact]
	public void LevelButtonClicksAndLoadsItsLevel() {
		Play("Menu", "tap level2");
		Assert.Equal(1, Heard("sound click"));
		Assert.Equal(1, Heard("scene 2 loads"));
		// Scene 2 has index 3 in the build list Logo, Menu, 1, 2, 3.
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void CoverGoesAfterTwoSecondsAndThePlayerAndTitleShow() {
		Play("1", "wait 1.9");
		Assert.Null(Find("player"));
		Assert.NotNull(Find("cover"));
		Run("wait 0.1");
		Assert.Null(Find("cover"));
		Assert.NotNull(Find("player"));
		Assert.NotNull(Find("title"));
	}

	[Fact]
	public void IntroShowsThePlayerThenGivesOrWithholdsControl() {
		Play("1", "wait 2.1");
		Assert.False(Get<SpriteRenderer>("player").enabled);
		Run("send intro initial");
		Assert.True(Get<SpriteRenderer>("player").enabled);
		Run("send intro destroy");
		Assert.True(Player.enableControl);
		Assert.Null(Find("intro"));

		Play("1", "wait 2.1");
		Player.enableControl = true;
		Get<initialPlayer>("intro").disablePlayer = true;
		Run("send intro destroy");
		Assert.False(Player.enableControl);
	}

	[Fact]
	public void StickWalksAndFlipsThePlayerAndLettingGoStopsIt() {
		Level1("stick 1 0", "wait 1");
		// From x 0, one second with the stick fully right should bring the player near 5; a
		// negative x scale means facing right, since the art faces left.
		Assert.InRange(At("player").x, 4.9, 5.1);
		Assert.True(Find("player").transform.localScale.x < 0);
		Assert.True(Flag("player", "isWalking"));
		Run("stick -1 0", "wait 0.5");
		Assert.InRange(At("player").x, 2.4, 2.6);
		Assert.True(Find("player").transform.localScale.x > 0);
		Run("stick 0 0", "wait 0.5");
		Assert.False(Flag("player", "isWalking"));
		Assert.InRange(At("player").x, 2.4, 2.6);
	}

	[Fact]
	public void JumpOnceUntilTheFeetTouchAgain() {
		Level1("tap jump");
		Assert.Equal(1, Heard("sound jump"));
		Assert.InRange(Get<Rigidbody2D>("player").velocity.y, 7.5, 8);
		Assert.True(Flag("player", "isJumping"));
		Run("wait 0.2", "tap jump");
		Assert.Equal(1, Heard("sound jump"));
		Run("wait 2");
		Assert.False(Flag("player", "isJumping"));
		Run("tap jump");
		Assert.Equal(2, Heard("sound jump"));
	}

	[Fact]
	public void ShotMakesAPortalOnAPortableWallAndLeavesAHit() {
		Level1(toLedge.Append("tap blue").ToArray());
		Assert.True(Flag("player", "isShooting"));
		Assert.Equal(1, Heard("sound shoot"));
		Assert.NotNull(Find("blueShot(Clone)"));
		Run("wait 0.5");
		Assert.Equal(1, Heard("sound impact"));
		Assert.Null(Find("blueShot(Clone)"));
		// Wall A stands at x 12 with its face on its left, so its portal sits at 12 - 1/2 = 11.5.
		Assert.Equal(11.5f, Assert.Single(Portals("portal_1")).transform.position.x);
		Run("send hitBlue(Clone) delete");
		Assert.Null(Find("hitBlue(Clone)"));
	}

	[Fact]
	public void ShotsStopOnlyOnLayer8AndNoDoorOrPortalTakesThemForThePlayer() {
		Level1("stick 1 0", "stick 0 0", "tap blue", "wait 2.5");
		// The layer-8 wall at x 32 is 1 wide, so its left face is at 31.5, and the door at x 27
		// lies along the way.
		Assert.InRange(At("hitBlue(Clone)").x, 31, 31.6);
		Assert.Empty(Portals("portal_1"));
		Assert.Equal(0, Heard("sound door"));
		Assert.False(Flag("door", "opening"));
		// Level 2 holds nothing that stops a shot, and it is gone after 5 s.
		Play("2", intro.Concat(new[] { "tap pink", "wait 4.9" }).ToArray());
		Assert.NotNull(Find("pinkShot(Clone)"));
		Run("wait 0.2");
		Assert.Null(Find("pinkShot(Clone)"));
	}

	[Fact]
	public void AWallHoldsOnePortalAndAColourStandsOnce() {
		Level1(toLedge.Concat(new[] { "tap blue", "wait 0.5", "stick -1 0", "stick 0 0", "tap blue", "wait 2" }).ToArray());
		// Wall B stands at x -13 with its face on its right, so the blue portal, now moved there,
		// sits at -13 + 1/2 = -12.5.
		Assert.Equal(-12.5f, Assert.Single(Portals("portal_1")).transform.position.x);
		Assert.True(Get<Collider2D>("wallA").enabled);
		Run("tap pink", "wait 2");
		Assert.Empty(Portals("portal_1"));
		Assert.Equal(-12.5f, Assert.Single(Portals("portal_2")).transform.position.x);
	}

	[Fact]
	public void WalkingIntoAPortalComesOutOfTheOther() {
		Level1(toLedge.Concat(new[] { "tap blue", "stick -1 0", "stick 0 0", "tap pink", "wait 2" }).ToArray());
		Assert.False(Get<Collider2D>("wallA").enabled);
		Assert.False(Get<Collider2D>("wallB").enabled);
		Run("stick 1 0", "wait 1");
		Assert.Equal(1, Heard("sound teleport"));
		Assert.InRange(At("player").x, -11, -10);
		// The portals are built with lockTime 0.5, and the test waits that long before it expects
		// the script to be enabled again.
		Assert.False(Player.enabled);
		Run("stick 0 0", "wait 0.5");
		Assert.True(Player.enabled);
		// The portal it came through is replaced within lockTime, as a shot would on its wall.
		Run("stick -1 0", "wait 0.5");
		Assert.False(Player.enabled);
		Get<portableWall>("wallB").generatePortal_2();
		Run("stick 0 0", "wait 0.5");
		Assert.True(Player.enabled);
		// The blue portal moves to wall B, which drops pink: wall A, left with none, shuts again.
		Get<portableWall>("wallB").generatePortal_1();
		Run("wait 0.1");
		Assert.True(Get<Collider2D>("wallA").enabled);
	}

	[Fact]
	public void PushingIsOnOnlyWithAGrabbableJustAhead() {
		Level1("stick -1 0", "wait 0.3");
		// The box's right face is at -2.5; after 0.3 s at 5 units per second, the player's centre
		// is near -1.5 and its left edge about 0.6 short of the box.
		Assert.False(Flag("player", "isPushing"));
		Run("wait 0.5");
		Assert.True(Flag("player", "isPushing"));
		Run("stick 1 0", "wait 0.1");
		Assert.False(Flag("player", "isPushing"));
	}

	[Fact]
	public void LadderClimbsHoldsAndGivesControlBack() {
		Level1("stick 1 0", "wait 1.4", "stick 0 1", "wait 0.5");
		Assert.True(Flag("player", "isCliming"));
		Assert.False(Flag("player", "isWalking"));
		// 1.4 s of walking brings the player near the ladder at x 7, and climbing must put it
		// exactly on 7.
		Assert.Equal(7, At("player").x);
		Assert.True(At("player").y > 1.5);
		Assert.False(Player.enableControl);
		Run("stick 0 0", "wait 0.1");
		Assert.True(Player.enableControl);
		Assert.InRange(Get<Rigidbody2D>("player").velocity.y, -0.2, 0);
		Run("stick 1 0", "wait 0.5");
		Assert.False(Flag("player", "isCliming"));
		Assert.True(Player.enableControl);
	}

	[Fact]
	public void PlateRaisesTheLiftWhileThePlayerStandsOnIt() {
		// 3.4 s from x 0 reaches the plate at x 17, and the lift's raised point is at y 3.75.
		Level1("stick 1 0", "wait 3.4", "stick 0 0", "wait 1.5");
		Assert.Equal(1, Heard("sound plate"));
		Assert.True(Flag("plate", "triggered"));
		Assert.True(At("platform").y > 3);
		Run("stick 1 0", "wait 1.5");
		Assert.Equal(2, Heard("sound plate"));
		Assert.False(Flag("plate", "triggered"));
		Assert.True(At("platform").y < 1);
	}

	[Fact]
	public void BrickHoldsThePlayerAtItsHeight() {
		Level1("stick 1 0", "wait 4.5", "tap jump", "wait 0.1");
		Assert.True(Heard("adjusting") > 0);
		Assert.InRange(At("player").y, 0.85, 0.95);
	}

	[Fact]
	public void CameraClosesATenthOfTheGapEachStep() {
		Level1("stick 1 0", "wait 1", "stick 0 0", "wait 0.1");
		Assert.Equal(1, Heard("screen 1280x800 fullscreen 60 Hz"));
		Assert.Equal(1.78f, Camera.main.aspect);
		Vector3 camera = At("camera"), player = At("player");
		Run("wait 0.02");
		// The expected tenth is followingSpeed 5 times the 0.02 s frame, taken from the camera's
		// position one frame earlier.
		Assert.Equal(camera.x + 0.1f * (player.x - camera.x), At("camera").x, 4);
		Assert.Equal(camera.y + 0.1f * (player.y - camera.y), At("camera").y, 4);
		Assert.Equal(-10, At("camera").z);
	}

	[Fact]
	public void FallingIntoThePitReloadsTheLevel() {
		Level1("stick -1 0", "tap jump", "wait 2");
		Assert.Equal(1, Heard("sound end"));
		Assert.False(Get<cameraFollowing>("camera").enabled);
		// Start itself printed one "scene 1 loads", so a count of 1 means the fall has not
		// reloaded the level yet, and a count of 2 two seconds later means it has.
		Assert.Equal(1, Heard("scene 1 loads"));
		Run("wait 2");
		Assert.Equal(2, Heard("scene 1 loads"));
	}

	[Fact]
	public void DoorOpensClosesAndLeadsToTheNextLevel() {
		// The door stands at x 27, and its 4-wide trigger box spans 25 to 29; the player must
		// enter that box to open it.
		Level1("stick 1 0", "wait 3.4", "tap jump", "wait 1.7", "stick 0 0");
		Assert.Equal(1, Heard("sound door"));
		Assert.True(Flag("door", "opening"));
		Run("stick -1 0", "wait 0.5");
		Assert.Equal(2, Heard("sound door"));
		Assert.False(Flag("door", "opening"));
		Run("stick 1 0", "wait 1");
		Assert.Equal(1, Heard("scene 2 loads"));
	}

	[Fact]
	public void FinaleSwapsTheMusicAndWalksThePlayerRight() {
		Play("2", intro.Concat(new[] { "stick 1 0", "wait 1.2" }).ToArray());
		Assert.Equal(1, Heard("sound finale"));
		float x = At("player").x;
		Run("stick -1 0", "wait 1");
		// The stick pushes left, yet the player is expected to move right by about 3 units in 1 s
		// and to face right.
		Assert.InRange(At("player").x - x, 3.0, 3.1);
		Assert.True(Find("player").transform.localScale.x < 0);
		Assert.True(Flag("player", "isWalking"));
	}

	[Fact]
	public void ReplayReloadsTheLevelAndBackOpensTheMenu() {
		Level1("tap replay");
		Assert.Equal(1, Heard("sound click"));
		Assert.Equal(2, Heard("scene 1 loads"));
		Run("tap back");
		Assert.Equal(2, Heard("sound click"));
		Assert.Equal(1, Heard("scene Menu loads"));
	}
}
