using UnityEngine;

public class AnimationEventsScript : MonoBehaviour {
	public delegate void ProgressBarFinished(GameObject sender);
	public event ProgressBarFinished progressBarFinished_Event;
	
	//Called by the ShowProgress clip's animation event at its end
	public void progressBarFinished()
	{
		if(progressBarFinished_Event != null)
		{
			progressBarFinished_Event(gameObject);
		}
	}
}
