/*
 * Pans the object sideways while a press that began inside a screen rectangle is dragged. On
 * Android it reads only the first touch, and on other platforms the left mouse button. A press
 * saves the screen start point and the object's position at that moment. Each later frame moves
 * the object to that saved position plus a scaled, reversed drag distance, so the motion follows
 * the total drag rather than adding up frame by frame.
 */
using UnityEngine;

public class CameraScoller : MonoBehaviour {
	
	Rect rect;
	Vector2 startposition;
	Vector2 Deltaposition;
	Vector2 offset=new Vector2();
	Vector3 currentposition;
	// Set when a press begins inside the rectangle: only such a press pans.
	bool isDragging;
	public float MaxoffsetX;
	public float MinOffsetX;

	void Start () {
		// Margins are in pixels: 90 from the left and 60 from the top edge, because checkInside
		// measures y downward.
		rect= new Rect(90,60,Screen.width-200,Screen.height-200);
	}
	

	void Update () {
	
		if(Application.platform == RuntimePlatform.Android)
		{
			for(int i=0;i<1&&i<Input.touchCount;i++)
			{
			
				Touch touch=Input.GetTouch(i);
				if(touch.phase==TouchPhase.Began)
				{
					isDragging=checkInside(touch.position);
					if(isDragging)
					{
						startposition=touch.position;
						currentposition=transform.position;
					}
				}
				if(touch.phase==TouchPhase.Moved)
				{
					if(isDragging&&checkInside(touch.position))
					{
						Deltaposition=touch.position-startposition;
						Debug.Log(Deltaposition);
						moveCamera(-Deltaposition);
					}
				}

				
			}
		}
		else
		{ 
			if(Input.GetMouseButtonDown(0))
			{
				isDragging=checkInside(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
				if(isDragging)
				{
					startposition=new Vector2(Input.mousePosition.x,Input.mousePosition.y);
					currentposition=transform.position;
				}
			}
			if(Input.GetMouseButton(0))
			{
				if(isDragging&&checkInside(new Vector2(Input.mousePosition.x,Input.mousePosition.y)))
				{
					Deltaposition=new Vector2(Input.mousePosition.x,Input.mousePosition.y)-startposition;
					moveCamera(-Deltaposition);
				}
			}
		}
		offset=Vector2.zero;

	}
	void OnGUI()
	{
	}
	bool checkInside(Vector2 mouseposition)
	{
		// Input positions count y up from the bottom of the screen. Flipping y makes rect's y
		// count from the top, so a touch at y = Screen.height - 60 lies on the rectangle's top
		// edge.
		return rect.Contains(new Vector2(mouseposition.x,Screen.height-mouseposition.y));
	
	}
	void moveCamera(Vector2 movement)
	{	
		Debug.Log("move");
		offset=movement;

		// A drag of 100 pixels to the right gives movement.x = -100, so x = start - 100/20*0.2 =
		// start - 1 world unit, which is then clamped to the X limits. y is pinned at 1 and z is
		// kept.
		transform.position=new Vector3(Mathf.Clamp((offset.x/20)*0.2f+currentposition.x,MinOffsetX,MaxoffsetX),1,transform.position.z);
	
	}
	void mousedown()
	{
		
	
	}
}
