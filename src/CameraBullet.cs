/*
 * A follow camera for a bullet hit: SetUp moves it to a random offset around the victim, View only
 * changes the target, and Update turns it toward the target every frame.
 */
using UnityEngine;

[System.Serializable]
public class CameraBullet : MonoBehaviour {
	public Transform Bullet;
	public GameObject Target;
public virtual void SetUp(GameObject victim,Transform bullet,Vector3 hitpoint)
{
	
	if(victim)
	{
		Bullet = bullet;
		Target = victim;
		// Integer Random.Range leaves out its maximum, so offsets are -25..24 sideways and 2..4
		// upward.
		transform.position = victim.transform.position + new Vector3(Random.Range(-25,25),Random.Range(2,5),Random.Range (-25,25));
		transform.LookAt(Target.transform.position);
	}
}


public virtual void View(GameObject victim,Transform bullet,Vector3 hitpoint)
{
	if(victim)
	{
	Target = victim;
	transform.LookAt(Target.transform.position);
	}
}

 
 public virtual void Update () {
 	if (Target)
 	transform.LookAt(Target.transform.position);
 }
}
