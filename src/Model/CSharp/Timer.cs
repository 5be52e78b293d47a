/*
 * Measures one duration against Time.time: set the duration, start it, and Toggle reports true
 * once that many seconds pass, until Stop.
 */
using UnityEngine;

public class Timer {
	public bool isStarted;
	float duration;
	float startTime;
	
	public void SetTimeDuration(float seconds)
	{
		duration = seconds;
	}
	
	public void StartTimer()
	{
		startTime = Time.time;
		isStarted = true;
	}
	
	public void Stop()
	{
		isStarted = false;
	}
	
	// true once the duration has passed since StartTimer
	public bool Toggle()
	{
		return isStarted && Time.time - startTime >= duration;
	}
}
