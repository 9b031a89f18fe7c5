/*
 * A wandering enemy: each frame it plays Run and moves at Speed units per second toward a random
 * point within about ±200 on x and z. It picks a new point after a countdown of 100 to 499 frames.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Enemy : MonoBehaviour {
    
public Transform Myself;
public int Speed;
public AudioClip[] footstepSound;

public Vector3 targetPosition;

public int timethink;

public Enemy()
	{
		Speed = 3;
		
	}

	public virtual IEnumerator Start () {
	
		// The random delay of up to 3 seconds spreads out when the enemies first start animating.
		yield return new WaitForSeconds(Random.Range(0f,3f));
		Myself.animation.CrossFade("Run",0.3f);
	}

	public virtual void Update()
	{
		
				Myself.animation.CrossFade("Run",0.3f);
				if(timethink <= 0){
					targetPosition = new Vector3(Random.Range(-200,200),0,Random.Range(-200,200));
					
					timethink = Random.Range(100,500);
					}
					else {
					timethink--;
					}
			
			// Using its own height keeps LookAt and MoveTowards level, so the enemy neither tilts
			// nor climbs.
			targetPosition.y = transform.position.y;
			transform.LookAt(targetPosition);
			transform.position = Vector3.MoveTowards(transform.position,targetPosition,Time.deltaTime * Speed);
		
	}
}
