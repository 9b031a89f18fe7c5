/*
 * Spawns one enemy soldier at a time at a random back point, runs it to the matching front point,
 * and then has it fire at the player on a random timer. Start launches generateenemy, which
 * instantiates the soldier and waits on MoveObject. MoveObject sets shoot once the soldier
 * arrives, waits until that soldier is destroyed, then calls completemove to start generateenemy
 * again. Update counts down myTimer while shoot is set and calls attack, whose getdamage lowers
 * the health held as integer text in a UI object found by name.
 */
using UnityEngine;
using System;
using System.Collections;
[System.Serializable()]
public class EnemyManageBasic : MonoBehaviour {
	
	/// <summary>
	/// Each frontN pairs with backN to form one lane. Level 1 uses lanes 1 to 6 and level 2 uses
	/// lanes 7 to 14.
	/// </summary>
	public Transform front1;
	public Transform front2;
	public Transform front3;
	public Transform front4;
	public Transform front5;
	public Transform front6;
	public Transform front7;
	public Transform front8;
	public Transform front9;
	public Transform front10;
	public Transform front11;
	public Transform front12;
	public Transform front13;
	public Transform front14;
	
	public Transform back1;
	public Transform back2;
	public Transform back3;
	public Transform back4;
	public Transform back5;
	public Transform back6;
	public Transform back7;
	public Transform back8;
	public Transform back9;
	public Transform back10;
	public Transform back11;
	public Transform back12;
	public Transform back13;
	public Transform back14;
	
	public GameObject soldier;
	/// <summary>
	/// Holds the most recently spawned soldier, which is the one attack aims and fires.
	/// </summary>
	Transform soldiertransform;
	GameObject generatedsoldier;
	
	bool tomoveorno;
	/// <summary>
	/// Set when a soldier finishes its run. It gates both the Update countdown and attack, and
	/// getdamage clears it at game over.
	/// </summary>
	bool shoot;
	/// <summary>
	/// Seconds left until the next attack.
	/// </summary>
	float myTimer;
	public GameObject ParticleHitBloodcamera;
	public Transform mycam;
	public Transform player;

	
	// Use this for initialization
	public EnemyManageBasic () {
	myTimer = 1.0f;
	}
	
	public virtual void  Start () {
	tomoveorno = true;
	StartCoroutine(generateenemy());
	// The player is looked up by name, so a scene object called "MyPlayer" must exist or this line
	// throws.
	player = GameObject.Find("MyPlayer").transform;
	}
	
	// Update is called once per frame
	public virtual void  Update () {
	if(shoot == true)
	{
		if (myTimer > 0)
		myTimer -= Time.deltaTime;

		if(myTimer <=0)
		{
			// The integer overload of Random.Range excludes its maximum, so the next shot comes
			// after 1 to 7 whole seconds.
			myTimer = UnityEngine.Random.Range(1,8);
			attack();
		}
	}
	}
	
	public virtual IEnumerator  generateenemy() {
	print( "hello my text should be" + GameObject.Find("NotifyScoretxt").guiText.text);
	
	yield return new WaitForSeconds(0.2f);
	
	// Clears any notification, such as a score message, that is still showing from before this
	// spawn.
	GameObject.Find("NotifyScoretxt").guiText.text = "";
	int number = 0;
	// GetInt returns 0 for a missing key, which falls to the last branch.
	int selectedlevel = PlayerPrefs.GetInt("selectedlevel");
	// Because the integer maximum is exclusive, level 1 picks 1..6, level 2 picks 7..14, and any
	// other value picks 1..14.
	if(selectedlevel == 1)
	number = UnityEngine.Random.Range (1, 7);
	else if (selectedlevel == 2)
	number = UnityEngine.Random.Range (7, 15);
	else
	number = UnityEngine.Random.Range (1, 15);
	
	
	
	
	print("generated number is" + number);
		if(number == 1) 
		{
			// The soldier spawns at the back point turned 180 degrees. Yielding on MoveObject
			// holds this coroutine until the soldier is gone; by then completemove has already
			// started the next generateenemy.
			generatedsoldier = Instantiate(soldier, back1.position, Quaternion.Euler( 0, 180, 0) ) as GameObject;
			soldiertransform = generatedsoldier.transform;
			yield return StartCoroutine(MoveObject(soldiertransform,back1.position, front1.position ,1.5f));
		}
				
		else if(number == 2) 
		{
			generatedsoldier = Instantiate(soldier, back2.position, Quaternion.Euler( 0, 180, 0) ) as GameObject;
			soldiertransform = generatedsoldier.transform;
			yield return StartCoroutine(MoveObject(soldiertransform,back2.position, front2.position ,1.5f));
		}

		else if(number == 3) 
		{
			generatedsoldier = Instantiate(soldier, back3.position, Quaternion.Euler( 0, 180, 0) ) as GameObject;
			soldiertransform = generatedsoldier.transform;
			yield return StartCoroutine(MoveObject(soldiertransform,back3.position, front3.position ,1.5f));
		}

		else if(number == 4) 
		{
			generatedsoldier = Instantiate(soldier, back4.position, Quaternion.Euler( 0, 180, 0) ) as GameObject;
			soldiertransform = generatedsoldier.transform;
			yield return StartCoroutine(MoveObject(soldiertransform,back4.position, front4.position ,1.5f));
		}

		else if(number == 5) 
		{
			generatedsoldier = Instantiate(soldier, back5.position, Quaternion.Euler( 0, 180, 0) ) as GameObject;
			soldiertransform = generatedsoldier.transform;
			yield return StartCoroutine(MoveObject(soldiertransform,back5.position, front5.position ,1.5f));
		}

		else if(number == 6) 
		{
			generatedsoldier = Instantiate(soldier, back6.position, Quaternion.Euler( 0, 180, 0) ) as GameObject;
			soldiertransform = generatedsoldier.transform;
			yield return StartCoroutine(MoveObject(soldiertransform,back6.position, front6.position ,1.5f));
		}

		else if(number == 7) 
		{
			generatedsoldier = Instantiate(soldier, back7.position, Quaternion.Euler( 0, 180, 0) ) as GameObject;
			soldiertransform = generatedsoldier.transform;
			yield return StartCoroutine(MoveObject(soldiertransform,back7.position, front7.position ,1.5f));
		}

		else if(number == 8) 
		{
			generatedsoldier = Instantiate(soldier, back8.position, Quaternion.Euler( 0, 180, 0) ) as GameObject;
			soldiertransform = generatedsoldier.transform;
			yield return StartCoroutine(MoveObject(soldiertransform,back8.position, front8.position ,1.5f));
		}

		else if(number == 9) 
		{
			generatedsoldier = Instantiate(soldier, back9.position, Quaternion.Euler( 0, 180, 0) ) as GameObject;
			soldiertransform = generatedsoldier.transform;
			yield return StartCoroutine(MoveObject(soldiertransform,back9.position, front9.position ,1.5f));
		}

		else if(number == 10) 
		{
			generatedsoldier = Instantiate(soldier, back10.position, Quaternion.Euler( 0, 180, 0) ) as GameObject;
			soldiertransform = generatedsoldier.transform;
			yield return StartCoroutine(MoveObject(soldiertransform,back10.position, front10.position ,1.5f));
		}

		else if(number == 11) 
		{
			generatedsoldier = Instantiate(soldier, back11.position, Quaternion.Euler( 0, 180, 0) ) as GameObject;
			soldiertransform = generatedsoldier.transform;
			yield return StartCoroutine(MoveObject(soldiertransform,back11.position, front11.position ,1.5f));
		}

		else if(number == 12) 
		{
			generatedsoldier = Instantiate(soldier, back12.position, Quaternion.Euler( 0, 180, 0) ) as GameObject;
			soldiertransform = generatedsoldier.transform;
			yield return StartCoroutine(MoveObject(soldiertransform,back12.position, front12.position ,1.5f));
		}

		else if(number == 13) 
		{
			generatedsoldier = Instantiate(soldier, back13.position, Quaternion.Euler( 0, 180, 0) ) as GameObject;
			soldiertransform = generatedsoldier.transform;
			yield return StartCoroutine(MoveObject(soldiertransform,back13.position, front13.position ,1.5f));
		}

		else if(number == 14) 
		{
			generatedsoldier = Instantiate(soldier, back14.position, Quaternion.Euler( 0, 180, 0) ) as GameObject;
			soldiertransform = generatedsoldier.transform;
			yield return StartCoroutine(MoveObject(soldiertransform,back14.position, front14.position ,1.5f));
		}
		
	
	}
	
	public virtual IEnumerator  MoveObject( Transform thisTransform , Vector3 startPos , Vector3 endPos , float time ) {
		float i = 0.0f;
		// With time 1.5, rate is about 0.667 per second, so i reaches 1 after about 1.5 seconds.
		float rate = 1.0f / time;
		
		while (i < 1.0f)
		{
			// A destroyed soldier compares as false, which ends this move and starts the next
			// spawn.
			if(thisTransform)
			{	
				// Run is played again every frame while the soldier moves.
				thisTransform.animation.Play("Run");
				
				
				i += Time.deltaTime * rate;
				// Vector3.Lerp clamps i, so an overshoot past 1 on the last frame still lands
				// exactly on endPos.
				thisTransform.position = Vector3.Lerp(startPos , endPos , i);
				yield return null;
			}
			else
			{
				print("else entered");
				completemove();
				yield break;
			}

		}
		// From here on, Update's countdown can trigger attacks.
		shoot = true;
		print("move completed"); 
		// Once the soldier that arrived is gone, the next one comes.
		while (thisTransform)
			yield return null;
		completemove();

	}
	
	/// <summary>
	/// This is the only restart point for spawning, and it is reached from both exits of
	/// MoveObject.
	/// </summary>
	public virtual void  completemove() {
	StartCoroutine(generateenemy());
	}
	
	public virtual void  attack() {
		if(!shoot)
			return;
		
			// The soldier may already be destroyed while shoot is still set, so a null transform
			// skips the shot.
			if(soldiertransform != null)
						{
					
						soldiertransform.LookAt(player);
						// WrapMode.Once plays RunFire a single time per attack rather than
						// looping.
						soldiertransform.animation["RunFire"].wrapMode = WrapMode.Once;	
						soldiertransform.animation.Play("RunFire");
						StartCoroutine(getdamage());
						// The blood effect is placed at the camera, so the hit shows on the
						// player's view. It is removed after 0.8 seconds.
						GameObject	blood=Instantiate(ParticleHitBloodcamera,mycam.position,Quaternion.Euler(-90,0,0))as GameObject;
						Destroy (blood , 0.8f);
						}
				
	}
	
	public virtual void  setscorebody() {
	print("setscorebody called");
	
	// int.Parse throws if the score text is not a plain integer.
	int score = int.Parse(GameObject.Find("scoretext").guiText.text) + 5;
	GameObject.Find("scoretext").guiText.text = score.ToString();
	GameObject.Find("NotifyScoretxt").guiText.text = "+5 Bodyshot";
	
	}
	
	public virtual IEnumerator  getdamage() {
	print("thankgod setscore called");
	
	
	// Each hit costs 5 health. For example, health text "5" becomes 0, which takes the game-over
	// branch.
	int health = int.Parse(GameObject.Find("Healthtext").guiText.text) - 5;
	
	if(health <= 0)
	{
		GameObject.Find("Healthtext").guiText.text = "0";
		GameObject.Find("NotifyScoretxt").guiText.text = "GameOver";
		audio.Play();
		GameObject.Find("Shoot").SetActiveRecursively(false);
		// Clearing shoot stops further attacks during the one-second wait before leaving the
		// scene.
		shoot = false;	
		
		yield return new WaitForSeconds (1);
		int highscore = PlayerPrefs.GetInt("HighScore");
		int nowscore = int.Parse(GameObject.Find("scoretext").guiText.text);
		
		// A new high score is saved only when it strictly beats the stored one. IsHighScore is set
		// to 1 for other code to read.
		if(nowscore > highscore)
		{
			PlayerPrefs.SetInt("HighScore",int.Parse(GameObject.Find("scoretext").guiText.text));
			PlayerPrefs.SetInt("IsHighScore",1);
		}
		// The time scale is restored before the menu scene loads.
		Time.timeScale = 1;
		Application.LoadLevel("MenuScene");
		
	}
	else
	GameObject.Find("Healthtext").guiText.text = health.ToString();
	
	}
	
	public virtual IEnumerator  setscorehead() {
	print("setscorebody called");
	
	int score = int.Parse(GameObject.Find("scoretext").guiText.text) + 10;
	GameObject.Find("scoretext").guiText.text = score.ToString();
	GameObject.Find("NotifyScoretxt").guiText.text = "+10 Headshot";
	// The headshot message stays up for half a second, then this coroutine clears it.
	yield return new WaitForSeconds (0.5f);
	GameObject.Find("NotifyScoretxt").guiText.text = "";
	
	}
}
