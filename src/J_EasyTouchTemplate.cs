/*
 * An empty MonoBehaviour with no fields or logic, so it adds nothing.
 */
using UnityEngine;

[System.Serializable]
public class J_EasyTouchTemplate : MonoBehaviour {
}
