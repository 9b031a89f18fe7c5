/*
 * A physics-driven bullet that, each frame until it hits, casts a 20-unit ray along its heading. A
 * hit on a SoldierBody, SoldierHead or Floor collider spawns a timed particle effect, a soldier
 * hit also tags that soldier EnemyDied and passes damage to its DamageManager, and then the bullet
 * destroys itself. Before a hit, it may once ask a scene object named CamaraBullet to frame the
 * first damageable collider within 1000 units ahead.
 */
using UnityEngine;

[System.Serializable]
public class Bulletnew : MonoBehaviour {
	public GameObject ParticleHit;
	public bool LookTargetHit;
	public GameObject Owner;
	public GameObject ParticleHitBlood;
	public GameObject Particlesmoke;
	public GameObject Particlesmokegrass;
	GameObject objcameraLookat;
	bool hited;
	int raylength;
	bool cameraLook;
 
	public int Damage;

	public GameObject deadreplacement;
	
	/// <summary>
	/// These are defaults; serialized values set in the Inspector replace them, so Damage is 100
	/// only where nothing else is saved.
	/// </summary>
	public Bulletnew()
	{
		raylength = 50;
		Damage = 100;
	}

public virtual void HitTarget(Collider collision){
		
		if(collision.gameObject.GetComponent(typeof(DamageManager)))
		{
			
			(collision.gameObject.GetComponent(typeof(DamageManager)) as DamageManager).ApplyDamage(Damage,transform.rigidbody.velocity);
		 }

	}
	
public virtual void Start ()
{
	// Casting in Start catches targets that are already within range before the first Update runs.
	RayShoot();
}


public virtual void Update () 
{
	if (!hited)
	{
		RayShoot();
		CameraLookAtTarget();
	}
	// Turning forward to match the velocity keeps the next frame's ray on the bullet's real flight
	// path.
	if (rigidbody)
	transform.forward=Vector3.Normalize(rigidbody.velocity);

}

public virtual void SetUp(GameObject owner)
{
	Owner = owner;
}

public virtual void RayShoot()
{
	RaycastHit[] hits=Physics.RaycastAll(transform.position,transform.forward,20);
	foreach (RaycastHit hit in hits)
	{
		if (hit.collider)
		{
			if(hit.collider.tag=="SoldierBody")
			{print("soldierbody called");
				GameObject blood = (Instantiate(ParticleHitBlood,hit.point,hit.transform.rotation) as GameObject);
				Destroy(blood,1);
				// For a body hit the dead tag goes on the collider's grandparent, while a head hit
				// tags only the parent.
				hit.collider.transform.parent.parent.tag="EnemyDied";
				hit.collider.audio.Play();
				hited=true;
				HitTarget(hit.collider);
			}
			else if(hit.collider.tag == "SoldierHead")
			{
				print("soldierhead called");
				GameObject blood = (Instantiate(ParticleHitBlood,hit.point,hit.transform.rotation) as GameObject);
				print("my parent is"+hit.collider.transform.name);
				hit.collider.transform.parent.audio.Play();
				Destroy(blood,1);
				hit.collider.transform.parent.tag="EnemyDied";
				hited=true;
				HitTarget(hit.collider);
			}
			else if (hit.collider.tag=="Floor")
			{print("floor called");
				GameObject smoke = (Instantiate(Particlesmoke,hit.point,hit.transform.rotation) as GameObject);
				Destroy(smoke,5);	
				hited=true;
			}
			
		}
	}
	// Every hit in the cast is handled before the bullet is destroyed, so one ray can affect
	// several colliders.
	if (hited) 
	{
		Destroy(gameObject);
	}
}
	public virtual void CameraLookAtTarget()
	{
		RaycastHit hit;
		if(Physics.Raycast(transform.position,transform.forward,out hit,1000))
		{
			
				if (hit.collider && hit.collider.gameObject.GetComponent(typeof(DamageManager)) && !cameraLook)
				{
				
					// This is set before the camera and LookTargetHit checks, so the camera gets
					// at most one chance per bullet, even when it is missing.
					cameraLook = true;
					if (GameObject.Find("CamaraBullet") && LookTargetHit)
					{
					
						if (Owner)
						{
							(Owner.GetComponent(typeof(GunHanddle)) as GunHanddle).SeeBulletRun();
						}
						objcameraLookat = hit.collider.gameObject;
						(GameObject.Find("CamaraBullet").GetComponent(typeof(CameraBullet)) as CameraBullet).SetUp(objcameraLookat,transform,hit.point);
						
					}
					
				}
		}
	}
}
