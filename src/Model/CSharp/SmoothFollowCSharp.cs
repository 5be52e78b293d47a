using UnityEngine;

//The outside camera's follow script: the HUD only turns it on and off
public class SmoothFollowCSharp : MonoBehaviour {
}
