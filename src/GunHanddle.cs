using UnityEngine;
using System.Collections;

[System.Serializable]
public class GunHanddle : MonoBehaviour {
	public GameObject Bullet;
	public float BulletSpeed;
	// Time scale while the bullet flies to its target
	public float SlowMotion;
	GameObject firedbullet;

	public GunHanddle()
	{
		BulletSpeed = 300;
		SlowMotion = 0.2f;
	}

	// Fire along the gun's aim on each Fire1 press.
	public virtual void Update () {
		if (Input.GetButtonDown("Fire1"))
		{
			firedbullet = Instantiate(Bullet, transform.position, transform.rotation) as GameObject;
			firedbullet.rigidbody.velocity = transform.forward * BulletSpeed;
			(firedbullet.GetComponent(typeof(Bulletnew)) as Bulletnew).SetUp(gameObject);
		}
	}

	// Bullet time: slow until the bullet is gone.
	public virtual void SeeBulletRun () {
		Time.timeScale = SlowMotion;
		StartCoroutine(NormalSpeed());
	}

	public virtual IEnumerator NormalSpeed () {
		while (firedbullet)
			yield return null;
		Time.timeScale = 1;
	}
}
