using UnityEngine;

public class VehicleControl : MonoBehaviour {
	//Inputs set by the HUD
	public float hudSpeed;
	/// <summary>
	/// The HUD also holds this on while the game is paused.
	/// </summary>
	public bool hudBrake;
	public bool hudNitro;
	
	//Set when the truck crashes for good
	public bool collideDone;
}
