/*
 * Counts level time as Time.timeSinceLevelLoad minus any paused spans. It shows the time left for
 * the current scene on the TimerDisplay text and saves the elapsed seconds to PlayerPrefs under
 * time. Each Update calls Toggle, and when that reports timeDelay has passed, the game-over
 * message is raised through the GameController on FlightCamera.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	bool isStarted;
	bool isPaused; 
	double start = -1;
	double startTime = -1;
	double seconds = -1;
	double start_paused_seconds = -1;
	double paused_seconds = -1;
	float timeDelay;
	GameObject TimeForDisplay;
	TextMesh TM;

	public void reset(){
		isStarted =false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		this.start = Time.timeSinceLevelLoad;
		this.startTime = 0;
	}

	private void Update() {
		if(Toggle() && !GameController.isGameover){
			PlayerPrefs.SetInt ("time",(int)this.seconds);
			GameObject.Find ("FlightCamera").GetComponent<GameController> ().GameOverMessage (1);
		}
		if (!isPaused && !GameController.isGameover) {
			// Scenes map to timePerLevel with an offset of two, so scene index 2 reads entry 0;
			// the shown value is that limit minus the whole elapsed seconds.
			TM.text = (GameController.timePerLevel [Application.loadedLevel-2] -(int)this.seconds).ToString ();
			PlayerPrefs.SetInt ("time",(int)this.seconds);
		}
	}

	public void Start(){
		TimeForDisplay = GameObject.Find ("TimerDisplay");
		TM = TimeForDisplay.GetComponent<TextMesh> ();
		TM.color = Color.white;
		reset ();
		this.startTime = 0;
		this.start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}

	public void pause(){
		this.start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused =true;
	}

	public void resume(){
		isPaused = false;
		Debug.Log ("Resume Called");
		// Adds the span since pause to the running total; for example, a pause at 20 and a resume
		// at 26 add 6 seconds.
		paused_seconds = Time.timeSinceLevelLoad - start_paused_seconds + paused_seconds;
	}

	public void SetTimeDuration(float t){
		this.timeDelay = t;
	}

	public void Increment(float t){
		// Moving start later lowers the elapsed time; if start passes the current time, elapsed
		// would go negative, so the timer resets instead.
		this.start += t;
		//Set the whole thing to  0 if start exceeds current time
		if (this.start > Time.timeSinceLevelLoad){
			this.reset ();
		}
	}

	public void Decrement(float t){
		this.start -= t;
		if (this.start > Time.timeSinceLevelLoad){
			this.reset ();
		}
	}

	public int GetElapsedTime(){
		if (!isPaused) {
			// For example, start 10, now 25 and 3 paused seconds give 12; while paused, the last
			// computed value is returned.
			this.seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)this.seconds;
		} else {
			return (int)this.seconds;
		}
	}

	public float GetElapsedSeconds(){
		if (!isPaused) {
			this.seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)this.seconds;
		} else {
			return (float)this.seconds;
		}
	}
	public bool Toggle(){
		if (!isPaused) {
			this.seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			// After firing, startTime moves to the current elapsed time, so the next true comes
			// one timeDelay later.
			if (this.seconds - this.startTime >= this.timeDelay) {
				this.startTime = this.seconds;
				return true;
			}
			return false;
		}
		return false;
	}



}
