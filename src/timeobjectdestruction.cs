/*
 * Destroys its GameObject timeOut seconds after Awake, and can first detach its children so they
 * stay alive.
 */
using UnityEngine;

[System.Serializable]
public class timeobjectdestruction : MonoBehaviour {

	public float timeOut;
	public bool detachChildren;
	
	public timeobjectdestruction()
	{
		timeOut = 1.0f;
	}

	public virtual void Awake () {
		// timeOut is read only here, so changing it after Awake has no effect.
		Invoke("DestroyNow", timeOut);
	}
	public virtual void DestroyNow () {
		if (detachChildren) {
			transform.DetachChildren ();
		}
		DestroyObject (gameObject);
	}


}
