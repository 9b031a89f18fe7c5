/*
 * Builds the example's scene through Play and drives the stub's frame loop with Scene.Run and
 * Scene.Frame. The tests then check labels, prefs, positions, time scale and the level asked for.
 * Helpers find live objects by name, tell which front spawn point the current soldier clone stands
 * on, kill a part with 100 damage, and fire one bullet at a point. Seconds given to Run are game
 * time, so changing Time.timeScale changes how many frames run, not how much game time passes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The scene that the start builds, run on the stand-in's frames. Its state is static, so these
// tests stay in one class and run one at a time, each on a fresh scene.
public class GameTests {
	static GameObject Find (string name) { return GameObject.Find(name); }
	static string Label (string name) { return Find(name).guiText.text; }

	static void Play (int level) {
		Program.BuildScene();
		// Set after BuildScene, whose Scene.Clear empties PlayerPrefs.
		PlayerPrefs.SetInt("selectedlevel", level);
	}

	// The number of the front point the soldier stands at, 0 for none.
	static int Point () {
		// Instantiate names copies "name(Clone)"; this throws if no soldier clone is live.
		Vector3 at = Find("soldier(Clone)").transform.position;
		// Matches the position exactly against front1..front14; FirstOrDefault gives 0 when the
		// soldier stands on none of them.
		return Enumerable.Range(1, 14).FirstOrDefault(i => Find("front" + i).transform.position == at);
	}

	/// <summary>
	/// 100 damage equals DamageManager's starting hp, so one call brings hp to 0 and scores the
	/// kill, a head through setscorehead and a body through setscorebody.
	/// </summary>
	static void Kill (string part) {
		((DamageManager)Find(part).GetComponent(typeof(DamageManager))).ApplyDamage(100, Vector3.zero);
	}

	// Aims the gun and presses Fire1 for one frame.
	static GameObject Fire (Vector3 target) {
		Find("Shoot").transform.LookAt(target);
		Input.pressed.Add("Fire1");
		// GunHanddle reads the press during this frame's updates, and the press is cleared at
		// frame end.
		Scene.Frame();
		return Find("bullet(Clone)");
	}

	[Fact]
	public void SoldierRunsToItsFrontPointAndAKilledOneIsFollowed () {
		Play(2);
		Scene.Run(1.6f);
		GameObject soldier = Find("soldier(Clone)");
		// At 1.6 s the soldier is still on its way; by 1.8 s it stands on a front point.
		Assert.Equal(0, Point());
		Scene.Run(0.2f);
		Assert.NotEqual(0, Point());
		Kill("body");
		Scene.Run(0.5f);
		// The implicit bool of a destroyed object is false even though the reference is kept.
		Assert.False(soldier);
		Assert.NotNull(Find("soldier(Clone)"));
	}

	[Fact]
	public void ArrivedSoldierShootsThePlayerDown () {
		Play(1);
		Scene.Run(3);
		// Within 3 s the soldier has hit the player once, so 100 drops to 95, and the camera blood
		// appears at the gun.
		Assert.Equal("95", Label("Healthtext"));
		Assert.Equal(Find("Shoot").transform.position, Find("camerablood(Clone)").transform.position);
		// Health 5 makes the next hit end the game, and a time scale of 0.5 doubles the frames per
		// game second.
		Find("Healthtext").guiText.text = "5";
		Time.timeScale = 0.5f;
		Scene.Run(8);
		Assert.Equal("0", Label("Healthtext"));
		Assert.Equal("GameOver", Label("NotifyScoretxt"));
		Assert.True(Find("EnemyManager").audio.isPlaying);
		Assert.Null(Find("Shoot"));
		Assert.Equal("MenuScene", Application.levelAsked);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void KillsScoreHeadAndBody () {
		Play(1);
		Scene.Run(2);
		Kill("head");
		// A head kill gives 10 and a body kill 5, so the score reads 10 and then 15.
		Assert.Equal("10", Label("scoretext"));
		Assert.Equal("+10 Headshot", Label("NotifyScoretxt"));
		Scene.Run(2);
		Kill("body");
		Assert.Equal("15", Label("scoretext"));
		Assert.Equal("+5 Bodyshot", Label("NotifyScoretxt"));
		Scene.Run(2);
		EnemyManageBasic manager = (EnemyManageBasic)Find("EnemyManager").GetComponent(typeof(EnemyManageBasic));
		manager.StartCoroutine(manager.setscorehead());
		// The notice from a started setscorehead is still shown at 0.45 s and is empty by 0.55 s.
		Scene.Run(0.45f);
		Assert.Equal("+10 Headshot", Label("NotifyScoretxt"));
		Scene.Run(0.1f);
		Assert.Equal("", Label("NotifyScoretxt"));
	}

	[Fact]
	public void Fire1SendsABulletAlongTheAimOwnedByTheGun () {
		Play(1);
		Scene.Run(2);
		Vector3 head = Find("head").transform.position;
		GameObject bullet = Fire(head);
		Assert.Equal(Find("Shoot").transform.position, bullet.transform.position);
		Assert.True((Vector3.Normalize(bullet.rigidbody.velocity) - Vector3.Normalize(head - bullet.transform.position)).magnitude < 1e-4f);
		Assert.Same(Find("Shoot"), ((Bulletnew)bullet.GetComponent(typeof(Bulletnew))).Owner);
	}

	[Fact]
	public void BulletsHitHeadBodyAndFloor () {
		Play(1);
		foreach (string part in new[] { "head", "body" }) {
			// Waiting 2 s lets a new soldier arrive before each shot.
			Scene.Run(2);
			GameObject soldier = Find("soldier(Clone)"), hit = Find(part);
			Fire(hit.transform.position);
			Scene.Run(0.3f);
			Assert.Equal("EnemyDied", soldier.tag);
			Assert.True((part == "head" ? soldier : hit).audio.isPlaying);
			Assert.NotNull(Find("blood(Clone)"));
			Assert.False(soldier);
			Assert.Null(Find("bullet(Clone)"));
		}
		Assert.Equal("15", Label("scoretext"));
		// Aims down from the gun at 1.6 m to a point 10 m ahead; the floor sphere's top at y = 0
		// takes the hit, so the smoke lands near 0.
		Fire(new Vector3(0, 0, 10));
		Scene.Frame();
		Assert.InRange(Find("smoke(Clone)").transform.position.y, -0.01f, 0.01f);
		Assert.Null(Find("bullet(Clone)"));
	}

	[Fact]
	public void BulletCameraWatchesTheVictimInSlowMotion () {
		Play(1);
		Scene.Run(2);
		Transform head = Find("head").transform, cam = Find("CamaraBullet").transform;
		Fire(head.position);
		Scene.Frame();
		// 0.2 is GunHanddle's default SlowMotion, in effect one frame after the shot.
		Assert.Equal(0.2f, Time.timeScale);
		Vector3 offset = cam.position - head.position;
		Assert.InRange(offset.x, -25, 24);
		Assert.InRange(offset.y, 2, 4);
		Assert.InRange(offset.z, -25, 24);
		// Moves the soldier by its root; one frame later the bullet camera must face the head's
		// new place.
		head.root.position += new Vector3(0.1f, 0, 0);
		Scene.Frame();
		Assert.True((cam.forward - Vector3.Normalize(head.position - cam.position)).magnitude < 1e-4f);
		Scene.Run(0.3f);
		Assert.Null(Find("bullet(Clone)"));
		// NormalSpeed restores a time scale of 1 once the bullet is gone.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PlayerWalksAlongItsFacingAndJumps () {
		Play(1);
		Transform player = Find("MyPlayer").transform;
		// Euler(0, 90, 0) faces along +x, so walking forward should change x, not z.
		player.rotation = Quaternion.Euler(0, 90, 0);
		Input.axes["Vertical"] = 1;
		Scene.Run(1);
		// 6 m/s for 1 s gives about 6 m, matching CharacterMotor's default maxSpeed.
		Assert.InRange(player.position.x, 5.9f, 6.1f);
		Assert.Equal(0, player.position.z, 3);
		Input.axes["Vertical"] = 0;
		Input.pressed.Add("Jump");
		// With CharacterMotor's defaults (jump speed 6, gravity 20) a jump lasts about 2 × 6 / 20
		// = 0.6 s, so it is in the air after 0.1 s and has landed, clamped to exactly 0, after a
		// further 1 s.
		Scene.Run(0.1f);
		Assert.True(player.position.y > 0);
		Scene.Run(1);
		Assert.Equal(0, player.position.y);
	}

	[Fact]
	public void WanderingEnemyRunsToItsPointAtSpeed () {
		Play(1);
		Scene.Frame();
		Enemy enemy = (Enemy)Find("Enemy").GetComponent(typeof(Enemy));
		Vector3 before = enemy.transform.position;
		Scene.Frame();
		Vector3 step = enemy.transform.position - before;
		// One step is Speed × deltaTime, to 4 decimals; the earlier frame ran Start.
		Assert.Equal(enemy.Speed * Time.deltaTime, step.magnitude, 4);
		Assert.True((Vector3.Normalize(step) - Vector3.Normalize(enemy.targetPosition - before)).magnitude < 1e-3f);
		Assert.Equal("Run", enemy.Myself.animation.playing);
	}

	[Fact]
	public void TimedObjectGoesAfterTimeOutAndKeepsDetachedChildren () {
		foreach (bool detach in new[] { false, true }) {
			Program.BuildScene();
			GameObject timed = new GameObject("timed"), child = new GameObject("child");
			child.transform.parent = timed.transform;
			((timeobjectdestruction)timed.AddComponent(typeof(timeobjectdestruction))).detachChildren = detach;
			// The object must still exist at 0.95 s and be gone by 1.05 s, and its child survives
			// only when detachChildren was set.
			Scene.Run(0.95f);
			Assert.True(timed);
			Scene.Run(0.1f);
			Assert.False(timed);
			Assert.Equal(detach, (bool)child);
		}
	}

	[Theory]
	[InlineData(1, 1, 6)]
	[InlineData(2, 7, 14)]
	[InlineData(3, 1, 14)]
	public void SpawnPointsFollowTheLevel (int level, int low, int high) {
		Play(level);
		// High health keeps the player alive through 20 rounds of 2 s.
		Find("Healthtext").guiText.text = "1000";
		HashSet<int> points = new HashSet<int>();
		for (int i = 0; i < 20; i++) {
			Scene.Run(2);
			// Each round records the soldier's point, then kills it so that a new one spawns.
			points.Add(Point());
			Kill("head");
		}
		Assert.All(points, p => Assert.InRange(p, low, high));
		// A level that allows both halves must have used both, with some point up to 6 and some
		// from 7.
		Assert.Equal(low <= 6, points.Min() <= 6);
		Assert.Equal(high >= 7, points.Max() >= 7);
	}

	[Theory]
	[InlineData(20, 30, 1)]
	[InlineData(30, 30, 0)]
	public void HighScoreIsWrittenOnlyWhenBeaten (int before, int after, int isHighScore) {
		Play(1);
		PlayerPrefs.SetInt("HighScore", before);
		Find("scoretext").guiText.text = "30";
		// With health 5 the first hit ends the game within 4 s, with a score of 30.
		Find("Healthtext").guiText.text = "5";
		Scene.Run(4);
		Assert.Equal(after, PlayerPrefs.GetInt("HighScore"));
		// 30 beats 20, so it is written and IsHighScore is 1; 30 does not beat 30, so the old
		// value stays and IsHighScore reads 0.
		Assert.Equal(isHighScore, PlayerPrefs.GetInt("IsHighScore"));
	}

	[Fact]
	public void EachKilledSoldierBringsExactlyOneNext () {
		Play(1);
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// Console output is captured to count messages; finally restores it even when an assert
		// throws.
		Console.SetOut(output);
		try {
			Scene.Run(1);
			Kill("head");
			Scene.Run(2);
			Assert.NotEqual(0, Point());
			Kill("body");
			Scene.Run(5);
		} finally {
			Console.SetOut(console);
		}
		// Three soldiers: the first, plus one after each of the two kills.
		Assert.Equal(3, Regex.Matches(output.ToString(), "generated number").Count);
	}
}
