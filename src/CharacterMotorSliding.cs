using System;
using UnityEngine;

[Serializable]
public class CharacterMotorSliding
{
	public bool enabled;

	// How fast does the character slide on sloppy surfaces?
	public float slidingSpeed;

	// How much control the user has over moving the character when sliding
	public float sidewaysControl;

	// How much control the user has over the sliding speed
	public float speedControl;

	/// <summary>
	/// Defaults: slide at speed 15, with full sideways control and 0.4 control over sliding speed.
	/// </summary>
	public CharacterMotorSliding()
	{
		enabled = true;
		slidingSpeed = 15;
		sidewaysControl = 1;
		speedControl = 0.4f;
	}

}
