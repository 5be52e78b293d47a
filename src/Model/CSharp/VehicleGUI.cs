using UnityEngine;

//The truck's own GUI: the HUD only turns it on and off
public class VehicleGUI : MonoBehaviour {
}
