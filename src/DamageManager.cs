using UnityEngine;

[System.Serializable]
public class DamageManager : MonoBehaviour {
	public int hp;

	public DamageManager()
	{
		hp = 100;
	}

	public virtual void ApplyDamage(int damage, Vector3 velocity)
	{
		hp -= damage;
		if (hp > 0)
			return;
		// Score the kill, head or body, then remove the whole soldier.
		EnemyManageBasic manager = FindObjectOfType(typeof(EnemyManageBasic)) as EnemyManageBasic;
		if (tag == "SoldierHead")
			manager.StartCoroutine(manager.setscorehead());
		else
			manager.setscorebody();
		Destroy(transform.root.gameObject);
	}
}
