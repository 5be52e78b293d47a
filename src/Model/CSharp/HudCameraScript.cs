 /*
  * Runs the in-level HUD for a truck driving game: it activates the truck chosen in PlayerPrefs,
  * counts down the level clock, and turns touches and mouse clicks that raycast onto HUD colliders
  * into inputs on the truck's VehicleControl. It reports results through PlayerPrefs before the
  * "Game Over" scene loads. Each frame, Update first runs gameCalculation, which checks objective
  * completion, drains time, picks the earning band and ramps the engine pitch, and then polls the
  * three timers and input. Objective stops go from showProgressBar to the progress bar's finish
  * event and then to progressbarFinished, which acts on the tag of the stored hitObject. Dialog
  * animations chain through iTween "oncomplete" callbacks that name methods on this object, so
  * renaming those methods breaks the chains.
  */
 using UnityEngine;

public class HudCameraScript : MonoBehaviour {
	public Camera HudCamera;
	
	//Button References	
	public GameObject pauseButton;
	public GameObject lightButton;
	public GameObject raceButton;
	public GameObject breakButton;
	public GameObject gearButton;
	public GameObject nitroButton;
	public GameObject timeBar;
	public GameObject progressBar;
	public GameObject lifesNumber;
	public GameObject objectiveDialog;
	public GameObject objectiveText;
	public GameObject levelStrip;
	public GameObject insideView;
	public GameObject outsideView;
	public GameObject pauseMenu;	
	public GameObject pauseMainMenuButton;
	public GameObject pauseRestartButton;
	public GameObject pauseResumeButton;
	public GameObject hudObj;
	public GameObject checkListDialog;
	/// <summary>
	/// Recorded once in Start. The show and hide targets of the checklist dialog are fixed offsets
	/// from this point, not from wherever the dialog currently is.
	/// </summary>
	private Vector3	checkListDialogOldPosition;
	public GameObject objectiveCheck;
	public static float outsideCamHeight = 2;
	
	//Truck Reference
	public GameObject Truck;
	
	//Trucks Available
	
	
	public GameObject Truck1;
	public GameObject Truck2;
	public GameObject Truck3;
	public GameObject Truck4;
	public GameObject Truck5;
	
	public GameObject TruckLights1;
	public GameObject TruckLights2;
	public GameObject TruckLights3;
	public GameObject TruckLights4;
	public GameObject TruckLights5;
	
	
	/// <summary>
	/// The "Head Lights" child of whichever truck Start activated; lightFunction switches it on and
	/// off.
	/// </summary>
	public GameObject SelectedTruckLights;
	
	//Truck Control Variables
	
	int selectedTruck = 1;
	
	// Normal Cameras
	public GameObject OutSideCamera;
	public GameObject mapCamera;
	
	//Class Variables
	public bool isPause, gameOver;
	public bool startPosition,endPosition,gasStation,repairShop, sleepStation;
	/// <summary>
	/// 0 means the headlights are treated as on and 1 as off. lightFunction flips it, so the first
	/// press turns the lights off.
	/// </summary>
	int isLightOff =0;
	public bool insideCamera =true;
	/// <summary>
	/// mytime is the remaining time and counts down, totalTime is its starting value, lapsetime is
	/// totalTime minus mytime, and timeBarValue is the remaining fraction that drives the bar's x
	/// scale.
	/// </summary>
	public float lapsetime, mytime, timeBarValue,totalTime;
	/// <summary>
	/// earning holds the reward band picked each frame from timeBarValue in gameCalculation.
	/// </summary>
	public int lifes, earning;
	public float direction = 1;// move forwards or backwards
		
	//Sound Variables
	public AudioClip hornClip;
	public AudioClip breakClip;
	public AudioClip busStartClip;
	public AudioClip busSoundClip;
	public AudioClip crashSoundClip;
	public AudioClip lightSoundClip;
	public AudioClip firesound;
	public AudioClip bumpClip;
	public AudioClip ringCollectionClip;
	public AudioClip billboardhit;
	/// <summary>
	/// mAudioSource2 plays every one-shot effect. The looping engine sound goes through Truck.audio
	/// instead, which is the first AudioSource component on the truck object.
	/// </summary>
	private AudioSource mAudioSource;
	private AudioSource mAudioSource1;
	private AudioSource mAudioSource2;
 
 
	/// <summary>
	/// True from showCheckListDialog until hideCheckListDialog, so that pausing can hide a dialog
	/// that is still on screen.
	/// </summary>
	private bool checkListDialogeShown;
	
	public VehicleControl vControl;
	public Timer startTimer;
	public Timer endTimer;
	public Timer hornTimer;
	
	/// <summary>
	/// Limits the brake sound to one play until hornTimer toggles and Update clears this flag.
	/// </summary>
	private bool isBrakeApplied;
	
	public TargetObjectives tObjectives;

	//Vehicle Movement Variables
	private bool raceIsOn;
	private RaycastHit hit	;
	private Ray myRay;
	

	private Ray ray ;
	private Touch touch;
	private GameObject lifeAndTimeBar;
	/// <summary>
	/// Allows one life to be lost per crash pulse. It is re-armed when the last scale tween in
	/// consumeLife completes, on resume, or straight away in Level_0.
	/// </summary>
	private bool consumeLifeFlag;
	
    void OnApplicationQuit() {
        Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
        
    }
	

float timebarOffsetx =0;


	/// <summary>
	/// Reset at the top of every Update and then set again from the objective state, so it is only
	/// true on frames where the target is achieved.
	/// </summary>
	private bool loadNextLevelAfterDelay = false;
	/// <summary>
	/// Accumulates only while the level is complete. Once it reaches 30, Update loads the "Game
	/// Over" scene.
	/// </summary>
	private double delayTimer = 0;
	/// <summary>
	/// Remembers whether the outside camera was on before the start animation hid it, so
	/// enableStartObjects brings it back only in that case.
	/// </summary>
	private bool outSideCameraActive;

	/// <summary>
	/// The timers are created in Awake so they exist before Start, Update, or any other script
	/// calls playBreakSound or truckStartAnimation.
	/// </summary>
	void Awake() {
        // creating instances
        startTimer = new Timer();
        startTimer.SetTimeDuration(4);
        
        endTimer = new Timer();
        endTimer.SetTimeDuration(4);
  

        hornTimer = new Timer();
        hornTimer.SetTimeDuration(2);
		
		
		if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag)!=1){
		}
      }
	// Use this for initialization
	void Start () {
		
		if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag)!=1){
		AdMob.StopAdMob();
		}
		Debug.Log("Hud Camera Script");
		Debug.Log("Level start " + PlayerPrefs.GetInt("Level"));
		// Must run before totalTime copies mytime; otherwise the bar ratio would be based on the
		// wrong starting time.
		setLevelValues();
		
        totalTime = mytime;
		
		// Only a starting value. From the first frame the bar is counting, gameCalculation
		// replaces it with the ratio of remaining to total time.
		timeBarValue = timeBar.transform.localScale.x;
		// Captured before any tween moves the checklist dialog, so later offsets are measured from
		// its resting place.
		checkListDialogOldPosition = checkListDialog.transform.position;
		Debug.Log("Time Bar value "+ timeBarValue);
		
		consumeLifeFlag = true;
		gameOver = false;
		selectedTruck = PlayerPrefs.GetInt("Truck");
		
		// Maps the saved truck number to one of the five truck objects and makes it the Truck that
		// every later reference uses.
		if( selectedTruck ==1)
		{ 
			Truck1.SetActive(true);
			Truck = Truck1;
		}
		else if( selectedTruck ==2)
		{ 
			Truck2.SetActive(true);
			Truck = Truck2;
		}
		else if( selectedTruck ==3)
		{ 
			Truck3.SetActive(true);
			Truck = Truck3;
		}
		else if( selectedTruck ==4)
		{ 
			Truck4.SetActive(true);
			Truck = Truck4;
		}
		else if( selectedTruck ==5)
		{ 
			Truck5.SetActive(true);
			Truck = Truck5;
		}
		
		// Everything below depends on Truck being set by the branches above.
		SelectedTruckLights = Truck.transform.FindChild("Head Lights").gameObject;
		// Two AudioSources are added. Only mAudioSource2 plays clips in this class.
		mAudioSource2 = Truck.AddComponent<AudioSource>();
		mAudioSource =Truck.AddComponent<AudioSource>();
		vControl =  Truck.transform.GetComponent<VehicleControl>();
		
		
		// Level Starter
		levelStrip.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/LevelSelection/Levels Text/l"+PlayerPrefs.GetInt("Level"),typeof(Sprite));
		
		// The banner slides in to x = 0 after a delay of 1 and takes 1. The second tween is
		// delayed 2, so it begins the slide out to x = -8 just as the first ends.
		iTween.MoveTo(levelStrip,iTween.Hash("x", 0f,"easeType", iTween.EaseType.easeOutBack,"loopType", iTween.LoopType.none,"time",1.0f,"delay",1f));
		iTween.MoveTo(levelStrip,iTween.Hash("x", -8f,"easeType", iTween.EaseType.easeInBack,"loopType", iTween.LoopType.none,"time",1.0f,"delay",2f));
		
		//Register for progress bar event to show objective is achieved
		progressBar.GetComponent<AnimationEventsScript> ().progressBarFinished_Event += progressbarFinished;
		
		// GameObject.Find returns only active objects. If this is missing or inactive,
		// gameCalculation stops the clock, and that is how the tutorial scene runs with no timer.
		lifeAndTimeBar = GameObject.Find("life and time");
		
		if(Application.loadedLevelName == "Level_0"){
			lifeAndTimeBar.SetActive (false);
		}
	}
	

	// Update is called once per frame
	void Update () {
		// Cleared first so that checkLevelCompleteFlags, inside gameCalculation, decides this
		// frame's value.
		loadNextLevelAfterDelay = false;
		
		gameCalculation();
		
		if(loadNextLevelAfterDelay)
		{  
			// Each completed frame adds a fixed 0.1 plus the frame time. At 60 fps that is about
			// 0.117 per frame, so 30 is reached after roughly 257 frames, about 4.3 seconds.
			delayTimer += 0.1+Time.deltaTime;
		}
		
		if (delayTimer >= 30)
		{
		  Debug.Log("Load Game Over");
		  Application.LoadLevel("Game Over");
		}
		
		// When hornTimer toggles, the brake sound may play again.
		if(hornTimer != null && hornTimer.Toggle()) {
            // stop tmier and do stuff
			hornTimer.Stop();
			isBrakeApplied = false;
		}
	
		// Ends the start sequence by showing the truck, the HUD and, if it was on before, the
		// outside camera again.
		if(startTimer != null && startTimer.Toggle()) {
            // stop tmier and do stuff
            startTimer.Stop();
            enableStartObjects(true);
        }
		if(endTimer != null && endTimer.Toggle()) {
            // stop tmier and do stuff
            endTimer.Stop();
            animateTruckForEnd();
        }
		else if( !endTimer.isStarted){
			animateTruckForEnd();
		}
		
		if(OutSideCamera != null) {
			
		}
		
		// Every touch is raycast from the HUD camera. Only touches that hit a collider reach the
		// button handlers, and the Began and Ended phases are handled separately.
		for(int i = 0; i < Input.touchCount; i++){
			touch = Input.GetTouch(i);
			ray = HudCamera.ScreenPointToRay(touch.position);
				if (Physics.Raycast(ray, out hit)){
					
								//Used Touch
				if (touch.phase ==TouchPhase.Began){
					touchBegainFunctions(hit);
				}
				if (touch.phase ==TouchPhase.Ended){
					
					touchEndFunctions(hit);
				}
				}
			}
					
		
		// Mouse input does the same for clicks. While paused, only the resume button responds.
		myRay = HudCamera.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(myRay,out hit)){
			
			
			//used mouse for debugging
			if(Input.GetMouseButtonUp(0) && !isPause){
				BtnFunctions(hit);		
			}
			
			if(Input.GetMouseButtonUp(0) && isPause && hit.collider.gameObject == pauseResumeButton.gameObject){
				resumeFunction();
			}
			
			if(Input.GetMouseButtonDown(0) && !isPause){
				
			}
		}
		// The bar's x scale is the remaining fraction, so with y and z fixed at 1 it shrinks from
		// full width to nothing.
		timeBar.transform.localScale = new Vector3(timeBarValue,1,1);
		lifesNumber.transform.GetComponent<TextMesh>().text = " x "+ lifes;
		
	}
	
	/// <summary>
	/// Tests the shared hit field, which holds this touch's raycast result. Race and nitro pass the
	/// current gear direction as the speed, so reverse drives at -1.
	/// </summary>
	private void touchBegainFunctions(RaycastHit mhit)
	{
		if(hit.collider.gameObject == raceButton.gameObject){
			raceButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Race1",typeof(Sprite));
			raceIsOn = true;
			vControl.hudSpeed = direction;
		}
				
		//if breaks are pressed
		if(hit.collider.gameObject == breakButton.gameObject){
			raceIsOn = false;
			breakButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Break1",typeof(Sprite));
			vControl.hudBrake = true;

		}
		//if nitro is pressed
		if(hit.collider.gameObject == nitroButton.gameObject){
			vControl.hudSpeed = direction;
			vControl.hudNitro = true;
			nitroButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/nos2",typeof(Sprite));
			
		}		
	}
	
	/// <summary>
	/// Handles a lifted touch: the gear button cycles direction, and the button sprites go back to
	/// their idle images.
	/// </summary>
	private void touchEndFunctions(RaycastHit mhit)
	{
						
		//if gearbutton is pressed
		if(hit.collider.gameObject == gearButton.gameObject){
			
			// Forward (1) and 0 both switch to reverse (-1), and reverse switches back to 1. The
			// gear sprite is Gear3 for reverse and Gear1 otherwise.
			if (direction == 0)
			{
			gearButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Gear1",typeof(Sprite));
			direction =1;
			}
			else if(direction ==1)
			{
			gearButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Gear3",typeof(Sprite));
			direction = -1f;
			}
			else if( direction == -1) // move forward
			{
				
			gearButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Gear1",typeof(Sprite));
			direction = 1;
			}
		}
		
		
		
		// Any lifted touch that hits a collider ends the race state, so the pitch starts falling.
		raceIsOn = false;
		if(hit.collider.gameObject == raceButton.gameObject){
			raceButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Race",typeof(Sprite));
		}
				
		//if breaks are pressed
		if(hit.collider.gameObject == breakButton.gameObject){
			
			breakButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Break",typeof(Sprite));

		}
		
		// The nitro sprite is reset on every lifted touch, whichever button was hit.
		nitroButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/nos1",typeof(Sprite));
		
		
		// Speed, nitro and brake are cleared only when the lifting touch lands on the race or
		// brake button.
		if(hit.collider.gameObject == raceButton.gameObject || hit.collider.gameObject == breakButton.gameObject){
			vControl.hudSpeed = 0;
			vControl.hudNitro = false;
			vControl.hudBrake = false;
		}
		
		
	}
	
		/// <summary>
		/// Mouse-driven buttons: pause and headlights. Update calls this only while not paused.
		/// </summary>
		private void BtnFunctions(RaycastHit mhit)
	{
		
		//if menu is pressed
		if(hit.collider.gameObject == pauseButton.gameObject)
		{
			
			// The brake is set before pausing; resumeFunction releases it.
			vControl.hudBrake = true;
			pauseFunction();
			Debug.Log("Paused With Leadbolt interstitial ");
			
		}
		
		//if light is switched on / off
		if(hit.collider.gameObject == lightButton.gameObject)
		{	
			
			lightFunction();
			
		}
				
	}
	

	/// <summary>
	/// Runs first in every Update. It checks completion, advances the clock, ends the level on
	/// time-out or loss of lives, picks the earning band and adjusts the engine pitch.
	/// </summary>
	public void gameCalculation()
	{	
		checkLevelCompleteFlags();
			 
		// The clock only runs while not paused and while the life-and-time bar is present and
		// active.
		if (!isPause && lifeAndTimeBar && lifeAndTimeBar.activeSelf){
		
			mytime = mytime - Time.deltaTime;
			lapsetime = totalTime - mytime;
			
		
		if(!gameOver){
			// For example, with totalTime 255 and mytime 153 the ratio is 0.6. One more frame's
			// time is subtracted before dividing.
			timeBarValue = (mytime-Time.deltaTime)/totalTime;
			
		}
		 
		}
		//Collision Flag
		if(vControl.collideDone == true)
		{
		lifes = 0;
		}
		
		// Running out of time saves zero results and loads the "Game Over" scene at once.
		if(timeBarValue <= 0)
		{
			gameOver = true;
			PlayerPrefs.SetInt("Earning" ,0);
			PlayerPrefs.SetInt("Time" ,0);
			PlayerPrefs.SetString("GameOver", "TimeUp");
			Application.LoadLevel("Game Over");
			
		}
		// Losing all lives records zero results and the "Crash" reason here. The scene is not
		// loaded from this branch.
		if(lifes <= 0)
		{
			gameOver = true;
			PlayerPrefs.SetInt("Earning" ,0);
			PlayerPrefs.SetInt("Time" ,0);
			PlayerPrefs.SetString("GameOver", "Crash");
		}
		
		// The bands overlap at 0.5 and 0.3, and the later check wins: 0.5 gives 120 and 0.3 gives
		// 90. For example, 0.6 gives 150 and 0.9 gives 200.
		if(timeBarValue <= 0.8f && timeBarValue >= 0.5f)
		{
			earning = 150;
		}
		if(timeBarValue <= 0.5f && timeBarValue >= 0.3f)
		{
			earning = 120;
		}
		// A negative value matches neither this test nor the else-if, so earning keeps its last
		// band.
		if(timeBarValue <= 0.3f && timeBarValue >= 0f)
		{
			earning = 90;
		}
		else if( timeBarValue > 0.8f){
			earning = 200;
		}
		// The pitch rises 0.01 per frame while racing until it passes 3, and falls back toward 1
		// once the race button is released.
		if( raceIsOn){
			if ( Truck.audio.pitch <= 3f)
				Truck.audio.pitch += 0.01f;
		}

		if(!raceIsOn ){
			if ( Truck.audio.pitch >1f)
				Truck.audio.pitch -= 0.01f;
		}
	
	}
	
	/// <summary>
	/// Saves a level-complete result. The lap time is cast to int, which truncates it, so 101.7
	/// becomes 101.
	/// </summary>
	public void setPrefrences()
	{
		PlayerPrefs.SetInt("Earning" ,earning);
		PlayerPrefs.SetInt("Time" ,(int)lapsetime);
		PlayerPrefs.SetString("GameOver", "LevelComplete");
	}
	public void loadNextLevel()
	{
		Application.LoadLevel("Game Over");
	}
	
	/// <summary>
	/// Hides the truck and HUD and starts startTimer. Update shows them again when the timer
	/// toggles.
	/// </summary>
	public void truckStartAnimation()
	{
		Debug.Log("Start Animation of Truck");
		startTimer.StartTimer();
		// Must be read before enableStartObjects(false) turns the outside camera off, or it would
		// always record false.
		outSideCameraActive = OutSideCamera.activeSelf;
		enableStartObjects(false);
	}
	
	/// <summary>
	/// The outside camera follows this toggle only if it was on when the start animation began.
	/// </summary>
	public void enableStartObjects(bool enable)
	{
		Truck.SetActive(enable);
		if(outSideCameraActive)
		{
			OutSideCamera.SetActive(enable);
		}
		hudObj.SetActive(enable);
	}
	
	public void animateTruckForEnd()
	{
	}
	
	/// <summary>
	/// Tears down the gameplay view and saves a level-complete result, then starts endTimer.
	/// animate2Truck does exactly the same.
	/// </summary>
	public void animateTruck(){
		
		OutSideCamera.SetActive(false);
		insideView.SetActive(false);
		outsideView.SetActive(false);
		insideCamera = false;

		HudCamera.enabled = false;
		hudObj.SetActive(false);
		Truck1.SetActive(false);
		Truck2.SetActive(false);
		Truck3.SetActive(false);
		Truck4.SetActive(false);
		
		setPrefrences();
		
		endTimer.StartTimer();
		
	}
	
	public void animate2Truck(){
		
		OutSideCamera.SetActive(false);
		insideView.SetActive(false);
		outsideView.SetActive(false);
		insideCamera = false;

		HudCamera.enabled = false;
		hudObj.SetActive(false);
		Truck1.SetActive(false);
		Truck2.SetActive(false);
		Truck3.SetActive(false);
		Truck4.SetActive(false);
		
		setPrefrences();
		
		endTimer.StartTimer();
		
	}
	

	
	/// <summary>
	/// Reads the objective state every frame. While the target is achieved, it saves the result
	/// again each frame and arms the delayed scene load.
	/// </summary>
	public void checkLevelCompleteFlags()
	{
		Debug.Log("check complete flag");
		loadNextLevelAfterDelay = tObjectives.isTargetAchieved;
		if(loadNextLevelAfterDelay)
		{
			setPrefrences();
		}
	}
	
	public void playHorn()
	{
	  mAudioSource2.PlayOneShot(hornClip);
	}
	
	public void playCrashSound()
	{
		mAudioSource2.PlayOneShot(crashSoundClip);
	}
	
	
	public void playLightSound()
	{
	  mAudioSource2.PlayOneShot(lightSoundClip);
	}
	
	
	public void playRingCollectionSound()
	{
		mAudioSource2.PlayOneShot(ringCollectionClip);
	}
	public void playbillboardhitSound()
	{
		mAudioSource2.PlayOneShot(billboardhit);
	}
	
	public void playfireSound()
	{
		mAudioSource2.PlayOneShot(firesound);
	}
	
	public void stopHorn()
	{
		mAudioSource2.Stop();
	}
	
	public void playBusStart()
	{
		Truck.audio.clip = busSoundClip;
		Truck.audio.loop = true;
		Truck.audio.Play();
	}
	
	/// <summary>
	/// The flag is set before the clip plays and is only cleared from Update, so repeated brake
	/// calls stay silent until hornTimer toggles.
	/// </summary>
	public void playBreakSound()
	{
		//if not already a brake
		if (isBrakeApplied) return;
		isBrakeApplied = true;
		mAudioSource2.PlayOneShot(breakClip);
		hornTimer.StartTimer();
	}
	
	public void playBusSound()
	{
		Truck.audio.Play();
	}
	public void stopBusSound()
	{
		Truck.audio.Stop();
	}
	
	// LIFE/Life GUI
	public void consumeLife()
	{
		if(consumeLifeFlag)
		{
			playCrashSound();
			
			lifes--;
			consumeLifeFlag = false;
			
			iTween.ScaleTo(lifesNumber,iTween.Hash("x", 0.2f,"y",0.2f,"easeType", iTween.EaseType.easeInBack,"loopType", iTween.LoopType.none,"time",0.3f));
			iTween.ScaleTo(lifesNumber,iTween.Hash("x", 0.1f,"y",0.1f,"easeType", iTween.EaseType.easeInBack,"loopType", iTween.LoopType.none,"time",0.3f,"delay",0.3f));
			iTween.ScaleTo(lifesNumber,iTween.Hash("x", 0.2f,"y",0.2f,"easeType", iTween.EaseType.easeInBack,"loopType", iTween.LoopType.none,"time",0.3f,"delay",0.6f));
			iTween.ScaleTo(lifesNumber,iTween.Hash("x", 0.1f,"y",0.1f,"easeType", iTween.EaseType.easeInBack,"loopType", iTween.LoopType.none,"time",0.3f,"delay",0.9f,"oncomplete","setConsumeLifeFlag","oncompletetarget",gameObject));
			
			// In the tutorial the flag is re-armed at once, so every call there costs a life.
			if ( Application.loadedLevelName == "Level_0") {
				setConsumeLifeFlag();
			}
		}
	}
	
	public void setConsumeLifeFlag()
	{
		consumeLifeFlag = true;
	}
	
	
	//HUD FUnctions
	
	private void startFunction()
	{
		playBusStart();
		playBusSound();
	}
	
	
	/// <summary>
	/// Making the rigidbody kinematic freezes the truck's physics. The camera follow and the
	/// vehicle GUI are disabled until resumeFunction turns them back on.
	/// </summary>
	public void pauseFunction()
	{
		Truck.rigidbody.isKinematic = true;
		
		OutSideCamera.GetComponent<SmoothFollowCSharp>().enabled = false;
		
		Truck.GetComponent<VehicleGUI>().enabled = false;
		
		isPause = true;
		hudObj.SetActive(false);
		pauseMenu.SetActive(true);
		if(checkListDialogeShown){
			hideCheckListDialog();
		}
	}
	
	/// <summary>
	/// Undoes pauseFunction step by step. It also re-arms life loss and releases the brake that the
	/// pause button applied.
	/// </summary>
	public void resumeFunction()
	{
		Truck.rigidbody.isKinematic = false;
		Truck.GetComponent<VehicleGUI>().enabled = true;
		OutSideCamera.GetComponent<SmoothFollowCSharp>().enabled = true;
		isPause = false;
		hudObj.SetActive(true);
		pauseMenu.SetActive(false);
		setConsumeLifeFlag();
		vControl.hudBrake = false;
	}
	
	/// <summary>
	/// Toggles between the outside follow camera and the inside view, and swaps the two view button
	/// images to match.
	/// </summary>
	public void switchCameraFunction()
	{
		if(insideCamera)
		{
			OutSideCamera.SetActive(true);
			insideView.SetActive(false);
			outsideView.SetActive(true);
			insideCamera = false;
		}
		else
		{
			OutSideCamera.SetActive(false);
			
			if(PlayerPrefs.GetInt("Truck")==1)
			{
			}
			
			if(PlayerPrefs.GetInt("Truck")==2)
			{
			}
			
			if(PlayerPrefs.GetInt("Truck")==3)
			{
			}
			
			if(PlayerPrefs.GetInt("Truck")==4)
			{
			}

			outsideView.SetActive(false);
			insideView.SetActive(true);
			insideCamera = true;
		}
	}
	
	/// <summary>
	/// Plays the click sound, then flips the headlight object, the button sprite and isLightOff
	/// together so that they stay in step.
	/// </summary>
	public void lightFunction()
	{
		playLightSound();
		if(isLightOff == 1)
		{
			lightButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/gameplay_image_headlights_1",typeof(Sprite));
			SelectedTruckLights.SetActive(true);
			isLightOff = 0;
		}
		else
		{
			lightButton.GetComponent<SpriteRenderer>().sprite =(Sprite)Resources.Load("2D/GamePlay/gameplay_image_headlights_1h",typeof(Sprite));
			SelectedTruckLights.SetActive(false);
			isLightOff = 1;
		}
	}
	
	
	//Objective Dialog Shower
	
	public void showLoadingDialog()
	{	
		 objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Loading",typeof(Sprite));
		// The dialog rises 5 from its current y. On completion, hideObjectiveBar lowers it again
		// and starts the follow-up objective slide.
		iTween.MoveTo(objectiveDialog,iTween.Hash("y", objectiveDialog.transform.position.y +5,"easeType", iTween.EaseType.easeOutBack,"loopType", iTween.LoopType.none,"time",1f,"oncomplete","hideObjectiveBar","oncompletetarget",gameObject));
		
	}
	
	public void showStartDialog1()
	{	
		 objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Loading",typeof(Sprite));
		iTween.MoveTo(objectiveDialog,iTween.Hash("y", objectiveDialog.transform.position.y +5,"easeType", iTween.EaseType.easeOutBack,"loopType", iTween.LoopType.none,"time",1f,"oncomplete","hideObjectiveBar","oncompletetarget",gameObject));
		
	}
	
	/// <summary>
	/// Besides the unloading banner, this shows the checklist and calls animateTruckForEnd.
	/// </summary>
	public void showUnloadingDialog()
	{	
		 objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Unloading",typeof(Sprite));
		iTween.MoveTo(objectiveDialog,iTween.Hash("y", objectiveDialog.transform.position.y +5,"easeType", iTween.EaseType.easeOutBack,"loopType", iTween.LoopType.none,"time",1f,"oncomplete","hideObjectiveBar","oncompletetarget",gameObject));
		showCheckListDialog();
		Debug.Log("animating truck and then loading next scene in 15 seconds");
		animateTruckForEnd();
	}
	
	/// <summary>
	/// Shows the unloading banner and then runs the full end sequence through animateTruck, which
	/// saves the result and starts endTimer.
	/// </summary>
	public void show1UnloadingDialog()
	{	
		 objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Unloading",typeof(Sprite));
		iTween.MoveTo(objectiveDialog,iTween.Hash("y", objectiveDialog.transform.position.y +5,"easeType", iTween.EaseType.easeOutBack,"loopType", iTween.LoopType.none,"time",1f,"oncomplete","hideObjectiveBar","oncompletetarget",gameObject));
		Debug.Log("animating truck and then loading next scene in 15 seconds");
		animateTruck();
	}
	
	public void show2UnloadingDialog()
	{	
		 objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Unloading",typeof(Sprite));
		iTween.MoveTo(objectiveDialog,iTween.Hash("y", objectiveDialog.transform.position.y +5,"easeType", iTween.EaseType.easeOutBack,"loopType", iTween.LoopType.none,"time",1f,"oncomplete","hideObjectiveBar","oncompletetarget",gameObject));
		Debug.Log("animating truck and then loading next scene in 15 seconds");
		animate2Truck();
	}
	
	public void showGasStationDialog()
	{	
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/GasStation",typeof(Sprite));
		iTween.MoveTo(objectiveDialog,iTween.Hash("y", objectiveDialog.transform.position.y +5,"easeType", iTween.EaseType.easeOutBack,"loopType", iTween.LoopType.none,"time",1f,"oncomplete","hideObjectiveBar","oncompletetarget",gameObject));
		showCheckListDialog();
	}
	
	public void showSleepingDialog()
	{	
		 objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/SleepingPoint",typeof(Sprite));
		iTween.MoveTo(objectiveDialog,iTween.Hash("y", objectiveDialog.transform.position.y +5,"easeType", iTween.EaseType.easeOutBack,"loopType", iTween.LoopType.none,"time",1f,"oncomplete","hideObjectiveBar","oncompletetarget",gameObject));
		showCheckListDialog();
	}
	
	public void showRepairDialog()
	{	
		 objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/RepairShop",typeof(Sprite));
		iTween.MoveTo(objectiveDialog,iTween.Hash("y", objectiveDialog.transform.position.y +5,"easeType", iTween.EaseType.easeOutBack,"loopType", iTween.LoopType.none,"time",1f,"oncomplete","hideObjectiveBar","oncompletetarget",gameObject));
		showCheckListDialog();
	}
	
	
	
	/// <summary>
	/// Each step in the chain moves by 5 relative to the current y: up, down, up, down. An
	/// uninterrupted chain therefore returns the dialog to where it started, and resetObjective
	/// runs last.
	/// </summary>
	public void hideObjectiveBar()
	{
		objectiveCheck.SetActive(false);
		iTween.MoveTo(objectiveDialog,iTween.Hash("y", objectiveDialog.transform.position.y-5,"easeType", iTween.EaseType.easeInBack,"loopType", iTween.LoopType.none,"time",1f,"delay",1f,"oncomplete","showNextObjective","oncompletetarget",gameObject));
		
	}
	
	/// <summary>
	/// After a delay of 3.5 the dialog rises to 5 above its recorded position, then hides itself
	/// through the oncomplete callback.
	/// </summary>
	public void showCheckListDialog()
	{
		
		iTween.MoveTo(checkListDialog,iTween.Hash("y", checkListDialogOldPosition.y +5,"easeType", iTween.EaseType.easeOutBack,"loopType", iTween.LoopType.none, "delay",3.5f,"time",1f,"oncomplete","hideCheckListDialog","oncompletetarget",gameObject));
				
		checkListDialogeShown = true;
	}
	
	/// <summary>
	/// Moves the dialog to 5 below its recorded position. The object that triggered it is
	/// deactivated once this move completes.
	/// </summary>
	public void hideCheckListDialog()
	{
		
		checkListDialogeShown = false;
		iTween.MoveTo(checkListDialog,iTween.Hash("y", checkListDialogOldPosition.y -5,"easeType", iTween.EaseType.easeInBack,"loopType", iTween.LoopType.none,"time",1f,"delay",1f,"oncomplete","hideDetectedObject","oncompletetarget",gameObject));
		
	}
	GameObject hitObject;
	
	/// <summary>
	/// Hides the trigger object that opened the checklist, if one is still stored.
	/// </summary>
	public void hideDetectedObject()
	{
		if(hitObject != null) {
			hitObject.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Starts the progress animation for a trigger object. A second trigger is ignored while
	/// hitObject is set, so only one objective progresses at a time.
	/// </summary>
	public void showProgressBar(GameObject hit){
		
		Debug.Log("showProgressBar");
		
		if(hitObject == null) {
			progressBar.SetActive(true);	
			progressBar.animation.Play("ShowProgress");
			hitObject = hit;
			Debug.Log("fab.... ");
		}
				
	}
	
	public void showObjectiveComplete()
	{	
		objectiveCheck.SetActive(true);
		iTween.MoveTo(objectiveDialog,iTween.Hash("y", objectiveDialog.transform.position.y +5,"easeType", iTween.EaseType.easeOutBack,"loopType", iTween.LoopType.none,"time",1f,"oncomplete","hideObjectiveBar","oncompletetarget",gameObject));
	}
	
	public void showNextObjective(){
		iTween.MoveTo(objectiveDialog,iTween.Hash("y", objectiveDialog.transform.position.y +5,"easeType", iTween.EaseType.easeOutBack,"loopType", iTween.LoopType.none,"time",1f,"oncomplete","hideNextObjective","oncompletetarget",gameObject));
	}
	
	public void hideNextObjective()
	{
		iTween.MoveTo(objectiveDialog,iTween.Hash("y", objectiveDialog.transform.position.y-5,"easeType", iTween.EaseType.easeInBack,"loopType", iTween.LoopType.none,"time",1f,"oncomplete","resetObjective","oncompletetarget",gameObject));
		
	}
	public void resetObjective()
	{
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/objective",typeof(Sprite));
		objectiveDialog.transform.GetChild(0).GetComponent<TextMesh>().text = "Current Objective Achieved";
	}
	
	/// <summary>
	/// Runs when the progress animation finishes. It marks the objective flag matching the stored
	/// object's tag, hides that object, and starts the follow-up dialog or sequence.
	/// </summary>
	public void progressbarFinished(GameObject sender)
	{
		
		// Each tag is tested on its own. A tag that matches none of these still reaches
		// hideProgressBar.
		if(hitObject.tag == "startPosition")
		{
			startPosition = true;
			hitObject.SetActive(false);
			showObjectiveComplete();
		}
		if(hitObject.tag == "startPosition1")
		{
			Debug.Log("Start Position 1 hit");
			startPosition = true;
			hitObject.SetActive(false);
			truckStartAnimation();

		}
		if(hitObject.tag == "endPosition")
		{
			Debug.Log("Ending tag hit");
			endPosition = true;
			hitObject.SetActive(false);
			
			setPrefrences();
			animateTruckForEnd();
			
		}
		if(hitObject.tag == "endPosition1")
		{
			Debug.Log("Ending tag 1 hit");
			endPosition = true;
			hitObject.SetActive(false);
			show1UnloadingDialog();
		}
		if(hitObject.tag == "endPosition2")
		{
			Debug.Log("Ending tag 2 hit");
			endPosition = true;
			hitObject.SetActive(false);
			show2UnloadingDialog();
		}
		
		if(hitObject.tag == "gasStation")
		{
			gasStation = true;
			hitObject.SetActive(false);
			showObjectiveComplete();
		}
		
		if(hitObject.tag == "repairShop")
		{
			repairShop = true;
			hitObject.SetActive(false);
			showObjectiveComplete();
		}
		if(hitObject.tag == "sleepingPosition")
		{
			sleepStation = true;
			hitObject.SetActive(false);
			showObjectiveComplete();
		}
		// Clearing hitObject here is what lets showProgressBar accept the next trigger.
		hideProgressBar();
	}
	
	
	/// <summary>
	/// Clears hitObject, so hideDetectedObject does nothing afterwards until a new trigger is
	/// stored.
	/// </summary>
	public void hideProgressBar()
	{
		progressBar.SetActive(false);
		progressBar.animation.Stop();
		hitObject = null;
	}
	
	/// <summary>
	/// Sets the starting time and lives from the saved level number. Levels 0 to 15 have entries;
	/// any other value leaves mytime and lifes unchanged.
	/// </summary>
	private void setLevelValues() {
		switch(PlayerPrefs.GetInt("Level")) {
			case 0: //Tutorial
				mytime =400;
				lifes =1000;
			break;
		case 1: //Level 1
        	mytime = 255;
        	lifes = 5;
        	break;
        case 2: //Level 2
		mytime = 165;
        lifes = 5;
        	break;
        case 3: //Level3
		mytime = 160;
        lifes = 5;
        	break;
        case 4: //Level 4
		mytime = 150;
        lifes = 5;
        	break;
        case 5: //Level 5
		mytime = 200;
        lifes = 4;
        	break;
        case 6: //Level 6
		mytime = 210;
        lifes = 4;
        	break;
        case 7: //Level 7
		mytime = 220;
        lifes = 4;
        	break;
        case 8: //Level 8
		mytime = 220;
        lifes = 4;
        	break;
        	
        case 9: //Level 9
		mytime = 300;
        lifes = 3;
        	break;
        case 10: //Level 10
		mytime = 400;
        lifes = 3;
        	break;
        
        
        
        
        	
        case 11: //Level 11
		mytime = 150;
        lifes = 3;
        	break;
        case 12: // Level 12
        mytime = 180;
        lifes = 3;
        	break;
      
       
      
        
        case 13: //Level 13
        mytime = 180;
        lifes = 2;
        	break;
        case 14: //Level 14
        mytime = 200;
        lifes = 2;
        	break;
        case 15: //Level 15
        mytime = 200;
        lifes = 2;
        	break;
        	
		}
	}
	
	
	
	
}
