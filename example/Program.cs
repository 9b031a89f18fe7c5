/*
 * Runs the game without the engine: BuildScene creates the scene objects in code, then Main acts
 * as the player and steps Scene.Frame until a level is asked for or 600 s of game time pass. Input
 * is scripted. The Vertical axis is held for the first second and Jump is pressed once. Every 3 s
 * the Shoot object is aimed at the head or the body and Fire1 is pressed, up to the given number
 * of kills, then once at the floor. Health and time-scale changes are printed as they occur, and a
 * summary is printed at the end.
 */
using System;
using UnityEngine;

// The start: plays the engine's part. It builds the scene in code, runs the stand-in's frames and
// plays the player: arguments [level] [kills], default 1 and 2.
public static class Program {
	public static void Main (string[] args) {
		int level = args.Length > 0 ? int.Parse(args[0]) : 1;
		int kills = args.Length > 1 ? int.Parse(args[1]) : 2;
		BuildScene();
		// Set after BuildScene, because Scene.Clear inside it empties PlayerPrefs and would drop
		// the level.
		PlayerPrefs.SetInt("selectedlevel", level);
		GameObject shoot = GameObject.Find("Shoot");
		Transform player = GameObject.Find("MyPlayer").transform;
		// Walk forward and jump in the first second.
		Input.axes["Vertical"] = 1;
		// The stub clears pressed buttons at the end of each frame, so only the first frame sees
		// Jump.
		Input.pressed.Add("Jump");
		int shots = 0;
		// Time of the next shot: the first at 3 s, then 6, 9 and so on.
		float next = 3;
		string health = Label("Healthtext");
		float scale = 1, height = 0;
		// Time.time grows by 1/60 times the time scale per frame, so slow motion takes more frames
		// for the same game time.
		while (Application.levelAsked == null && Time.time < 600) {
			if (Time.time >= 1)
				Input.axes["Vertical"] = 0;
			if (Time.time >= next) {
				next += 3;
				// Head and body in turn, then once at the floor ahead.
				GameObject target = GameObject.Find(shots % 2 == 0 ? "head" : "body");
				Vector3 eye = shoot.transform.position;
				if (shots < kills && target) {
					Fire(shoot, target.transform.position, target.name);
					shots++;
				} else if (shots == kills) {
					// A point at ground height, 10 m ahead of the gun along z.
					Fire(shoot, new Vector3(eye.x, 0, eye.z + 10), "floor");
					shots++;
				}
			}
			// The Fire1 press added by Fire is read during this frame's updates and then cleared.
			Scene.Frame();
			// Peak height is sampled only in the first second, while the jump happens.
			if (Time.time < 1 && player.position.y > height)
				height = player.position.y;
			// The assignment inside the message updates the remembered value, so each change
			// prints once.
			if (Label("Healthtext") != health)
				Console.WriteLine("health " + (health = Label("Healthtext")));
			if (Time.timeScale != scale)
				Console.WriteLine("time scale " + (scale = Time.timeScale) + ", bullet camera at " + GameObject.Find("CamaraBullet").transform.position);
		}
		Console.WriteLine("score " + Label("scoretext") + ", health " + Label("Healthtext") + ", notice \"" + Label("NotifyScoretxt") + "\"");
		Console.WriteLine("HighScore " + PlayerPrefs.GetInt("HighScore") + ", IsHighScore " + PlayerPrefs.GetInt("IsHighScore"));
		Console.WriteLine("level asked: " + (Application.levelAsked ?? "none") + " at " + Time.time.ToString("F1") + " s");
		Console.WriteLine("player jumped to " + height.ToString("F1") + " m");
		Console.WriteLine("player at " + player.position + ", wandering enemy at " + GameObject.Find("Enemy").transform.position);
	}

	/// <summary>
	/// Throws NullReferenceException if no live object has that name.
	/// </summary>
	static string Label (string name) { return GameObject.Find(name).guiText.text; }

	static void Fire (GameObject gun, Vector3 target, string what) {
		Console.WriteLine("at " + Time.time.ToString("F1") + " s: fire at " + what + " " + target);
		// Turns the gun so its forward points at the target, since GunHanddle fires along
		// transform.forward.
		gun.transform.LookAt(target);
		Input.pressed.Add("Fire1");
	}

	/// <summary>
	/// The position is a world position set before parenting; later moves of the parent carry the
	/// child along.
	/// </summary>
	static GameObject Child (string name, GameObject parent, Vector3 position) {
		GameObject o = new GameObject(name);
		o.transform.position = position;
		o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>
	/// In the stub a collider is a sphere of this radius around the object's position.
	/// </summary>
	static Collider Hittable (GameObject o, string tag, float radius) {
		o.tag = tag;
		Collider c = (Collider)o.AddComponent(typeof(Collider));
		c.radius = radius;
		return c;
	}

	// The scene of the game, in place of the engine's scene file.
	public static void BuildScene () {
		Scene.Clear();
		// Prefabs are not live, so they are not updated, found or hit until Instantiate copies
		// them.
		GameObject blood = Scene.Prefab("blood");
		GameObject camerablood = Scene.Prefab("camerablood");
		GameObject smoke = Scene.Prefab("smoke");
		smoke.AddComponent(typeof(timeobjectdestruction));

		GameObject bullet = Scene.Prefab("bullet");
		bullet.AddComponent(typeof(Rigidbody));
		Bulletnew b = (Bulletnew)bullet.AddComponent(typeof(Bulletnew));
		b.ParticleHitBlood = blood;
		b.Particlesmoke = smoke;
		b.LookTargetHit = true;

		// Head one level and body two levels below the root, as RayShoot takes them.
		GameObject soldier = Scene.Prefab("soldier");
		soldier.AddComponent(typeof(Animation));
		soldier.AddComponent(typeof(AudioSource));
		GameObject head = Child("head", soldier, new Vector3(0, 1.7f, 0));
		Hittable(head, "SoldierHead", 0.25f);
		head.AddComponent(typeof(DamageManager));
		// Child takes world positions, so torso and body both sit at (0, 1, 0), below the head at
		// 1.7.
		GameObject body = Child("body", Child("torso", soldier, new Vector3(0, 1, 0)), new Vector3(0, 1, 0));
		Hittable(body, "SoldierBody", 0.4f);
		body.AddComponent(typeof(AudioSource));
		body.AddComponent(typeof(DamageManager));

		GameObject player = new GameObject("MyPlayer");
		player.AddComponent(typeof(FPSInputController));
		GameObject shoot = Child("Shoot", player, new Vector3(0, 1.6f, 0));
		((GunHanddle)shoot.AddComponent(typeof(GunHanddle))).Bullet = bullet;

		// The name is spelled exactly as Main looks it up.
		new GameObject("CamaraBullet").AddComponent(typeof(CameraBullet));
		new GameObject("scoretext").AddComponent(typeof(GUIText));
		new GameObject("Healthtext").AddComponent(typeof(GUIText));
		new GameObject("NotifyScoretxt").AddComponent(typeof(GUIText));
		// Score starts at "0" and health at "100".
		GameObject.Find("scoretext").guiText.text = "0";
		GameObject.Find("Healthtext").guiText.text = "100";

		GameObject manager = new GameObject("EnemyManager");
		manager.AddComponent(typeof(AudioSource));
		EnemyManageBasic m = (EnemyManageBasic)manager.AddComponent(typeof(EnemyManageBasic));
		m.soldier = soldier;
		m.ParticleHitBloodcamera = camerablood;
		m.mycam = shoot.transform;
		for (int i = 1; i <= 14; i++) {
			foreach (string side in new[] { "front", "back" }) {
				GameObject point = new GameObject(side + i);
				// 28 points spaced 3 m apart: i = 1 gives x = -19.5 and i = 14 gives 19.5, with
				// the front row at z = 40 and the back row at z = 55.
				point.transform.position = new Vector3((i - 7.5f) * 3, 0, side == "front" ? 40 : 55);
				// Fills the public fields front1..front14 and back1..back14 by name; a missing
				// field gives null from GetField and a NullReferenceException here.
				typeof(EnemyManageBasic).GetField(side + i).SetValue(m, point.transform);
			}
		}

		// A sphere of radius 10000 centred 10000 below the origin, so its top is at y = 0 and near
		// the origin it acts as flat ground.
		Hittable(new GameObject("Floor"), "Floor", 10000).transform.position = new Vector3(0, -10000, 0);

		GameObject wanderer = new GameObject("Enemy");
		wanderer.transform.position = new Vector3(10, 0, 20);
		wanderer.AddComponent(typeof(Animation));
		((Enemy)wanderer.AddComponent(typeof(Enemy))).Myself = wanderer.transform;
	}
}
