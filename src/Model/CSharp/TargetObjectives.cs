/*
 * Each frame, sets isTargetAchieved once the sibling HudCameraScript's endPosition holds; it is
 * never cleared.
 */
using UnityEngine;

public class TargetObjectives : MonoBehaviour {
	public bool isTargetAchieved;
	
	void Update () {
		if(GetComponent<HudCameraScript>().endPosition)
		{
			isTargetAchieved = true;
		}
	}
}
