/*
 * Turns drags on a lever object into a throttle setting each frame. Update raycasts from
 * controllerCamera for each touch on Android, or for the mouse on other platforms. A press on the
 * collider named Lever calls MouseDownEvent to capture a grab offset, and each move or held frame
 * calls MouseMoveEvent to set the lever height, clamped between minlimit and Maxlimit. The lever's
 * local y then picks a speed band, which is sent to the FlightSystem through SpeedUp and also sets
 * the pitch of the FlightCamera audio.
 */
using UnityEngine;

public class Throttle : MonoBehaviour
{
	public GameObject throttle;
	private Vector3 position;
	public Camera controllerCamera;
	private RaycastHit hit ;
	/// <summary>
	/// Screen y of the pointer at the moment of the press; MouseDownEvent reads it to compute
	/// offset.
	/// </summary>
	private float startMousepostion = 0;
	private float deltaposition;
	/// <summary>
	/// Difference between the lever's local y and the world y under the pointer at press time, so
	/// the lever keeps its grab point instead of snapping its centre to the pointer.
	/// </summary>
	private float offset;
	private Vector3 worldposition;
	/// <summary>
	/// Local y range the lever is clamped to; the speed bands in Update are measured upward from
	/// minlimit.
	/// </summary>
	private float minlimit = -1f;
	private float Maxlimit = 1f;
	private bool IsMove;
	private bool isUP;
	private bool isdown;
	private float OffsetThrottle ;
	private float finalThrottlePosition;
	private float controlposition;
	private float finalPosition;
	private float limit;

	public GameObject Joystick;

	float speed; 

	FlightSystem fs;
	void Start()
	{

		// Looked up once here; Update calls SpeedUp on it on every frame that sets a flag, so a
		// FlightSystem must exist in the scene.
		fs = (FlightSystem)FindObjectOfType (typeof(FlightSystem));
		position = controllerCamera.WorldToScreenPoint (throttle.transform.position);
		IsMove = false;	
		OffsetThrottle = 0;
	}

	void Update()
	{

		if (Application.platform == RuntimePlatform.Android) {
			// Each touch is raycast separately, and only touches whose ray hits the object named
			// Lever start or move the lever.
			for (int i = 0; i < Input.touchCount; ++i) {
				Ray ray = controllerCamera.ScreenPointToRay(Input.GetTouch(i).position);
				if (Physics.Raycast (ray, out hit)) {
					Touch touch = Input.GetTouch (i);
					if (touch.phase == TouchPhase.Began && hit.collider.gameObject.name == "Lever") {

						startMousepostion =Input.GetTouch(i).position.y;
						MouseDownEvent();
					} 
					if (touch.phase == TouchPhase.Moved && hit.collider.gameObject.name == "Lever") {
						deltaposition =Input.GetTouch(i).position.y;
						MouseMoveEvent (Input.GetTouch(i).position);
						IsMove = true;
					}
				}
			}
		} else {
			Ray ray = controllerCamera.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit)) {
				if (Input.GetMouseButtonDown (0) && hit.collider.gameObject.name == "Lever") {
					
					startMousepostion = Input.mousePosition.y;
					MouseDownEvent ();
				}
				// GetMouseButton is also true on the press frame, so that frame runs
				// MouseDownEvent and then MouseMoveEvent, which leaves the lever in place because
				// offset was just measured at that pointer.
				if (Input.GetMouseButton (0) && hit.collider.gameObject.name == "Lever") {
					deltaposition = Input.mousePosition.y;
					MouseMoveEvent (Input.mousePosition);
				}
			}
		}

		//////Speed control

		bool speedBandSet = false;

	// With minlimit at -1 the bands are: above -0.9 up to -0.8 gives 0.2, -0.8 to -0.3 gives 0.4,
	// -0.3 to -0.1 gives 0.6, -0.1 to 0.3 gives 0.8, 0.3 to 0.7 gives 0.9, and 0.7 to 1 gives 1.
	// Shared edges go to the lower band because speedBandSet skips later checks, so y = -0.8 gives
	// 0.2.
	if (throttle.transform.localPosition.y <= (minlimit+0.2f ) )
		{
		if (throttle.transform.localPosition.y > (minlimit+0.1f ) &&  !GameController.isGameover)
			{	
				isUP = true;
				isdown = false;
				speed = 0.2f;
			GameObject.Find ("FlightCamera").GetComponent<AudioSource> ().pitch = 0.81f;
				speedBandSet = true;
			}
		}

	
	if (!speedBandSet && throttle.transform.localPosition.y <= (minlimit+0.7f ) )
	{
			if (throttle.transform.localPosition.y >= (minlimit+0.2f ) && !GameController.isGameover)
			{		
				isUP = true;
				isdown = false;
				speed = 0.4f;
			GameObject.Find ("FlightCamera").GetComponent<AudioSource> ().pitch = 0.84f;
				speedBandSet = true;
		}
	}

	if (!speedBandSet && throttle.transform.localPosition.y <= (minlimit+0.9f ) )
		{
			if (throttle.transform.localPosition.y >= (minlimit+0.7f ) && !GameController.isGameover)
			{
				isUP = true;
				isdown = false;
				speed = 0.6f;
			GameObject.Find ("FlightCamera").GetComponent<AudioSource> ().pitch = 0.86f;
				speedBandSet = true;
			}

	}

	if (!speedBandSet && throttle.transform.localPosition.y <= (minlimit+1.3f ))
		{
			if (throttle.transform.localPosition.y >= (minlimit+0.9f ) && !GameController.isGameover)
			{
				isUP = true;
				isdown = false;
				speed = 0.8f;
			GameObject.Find ("FlightCamera").GetComponent<AudioSource> ().pitch = 0.89f;
				speedBandSet = true;
			}
		}
	
	if (!speedBandSet && throttle.transform.localPosition.y <= (minlimit+1.7f ))
		{
			if (throttle.transform.localPosition.y >= (minlimit+1.3f ) && !GameController.isGameover)
			{
				isUP = true;
				isdown = false;
				speed = 0.9f;
			GameObject.Find ("FlightCamera").GetComponent<AudioSource> ().pitch = 0.90f;
				speedBandSet = true;
			}

		}

	if (!speedBandSet && throttle.transform.localPosition.y <= (minlimit+2 ))
		{
			if (throttle.transform.localPosition.y >= (minlimit+1.7f ) && !GameController.isGameover)
			{
				isUP = true;
				isdown = false;
				speed = 1f;
			GameObject.Find ("FlightCamera").GetComponent<AudioSource> ().pitch = 0.94f;
				speedBandSet = true;
			}

	}

		// Reached when no band matched, which inside the clamp means y at or below -0.9, so speed
		// drops to 0 and pitch to 0.8. After game over no branch sets isUP or isdown, so SpeedUp
		// is not called at all.
		if (!speedBandSet && !GameController.isGameover) {
			isUP = false;
			isdown = true;
			speed = 0;

			GameObject.Find ("FlightCamera").GetComponent<AudioSource> ().pitch = 0.8f;
		}

		// Both flags pass the chosen speed to SpeedUp and are cleared at once, so a call happens
		// only on frames where a band or the zero case set a flag.
		if (isUP) 
		{
				
			fs.SpeedUp(speed);
			finalThrottlePosition=throttle.transform.localPosition.y;
				isUP=false;
		}
		if (isdown) 
		{
				
			fs.SpeedUp(speed);		
			finalThrottlePosition=throttle.transform.localPosition.y;
				isdown=false;

		}
	}

	private void MouseMoveEvent (Vector3 pointerPosition)
	{    
		// The pointer is converted at a fixed screen x of 74 and at the depth captured in
		// MouseDownEvent; only the resulting y is used.
		Vector3 newPos = new Vector3 (74, pointerPosition.y, worldposition.z);
		// For example, with the lever at 0 and a press where the pointer maps to world y 0.25,
		// offset is -0.25. Dragging to world y 0.75 then puts the lever at 0.5, which the bands
		// turn into speed 0.9.
		finalPosition =controllerCamera.ScreenToWorldPoint (newPos).y+offset;
		throttle.transform.localPosition = new Vector3 (throttle.transform.localPosition.x,finalPosition,throttle.transform.localPosition.z);
		// Clamping after the write keeps the lever between -1 and 1 even when the pointer leaves
		// the track.
		limit = Mathf.Clamp (throttle.transform.localPosition.y, minlimit, Maxlimit);
		throttle.transform.localPosition = new Vector3 (throttle.transform.localPosition.x,limit,throttle.transform.localPosition.z);

	}

	private void MouseDownEvent ()
	{
		// Only the z of this screen point is used, as the depth for the ScreenToWorldPoint calls
		// here and in MouseMoveEvent.
		worldposition = controllerCamera.WorldToScreenPoint (throttle.transform.localPosition);
		offset = (throttle.transform.localPosition.y) - controllerCamera.ScreenToWorldPoint (new Vector3 (74, startMousepostion, worldposition.z)).y;

	}
}
