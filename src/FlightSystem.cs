using UnityEngine;

/// <summary>
/// Flies the plane forward. Throttle hands it the lever's level, 0 to 1, through SpeedUp; each frame
/// the plane moves at that part of MaxSpeed.
/// </summary>
public class FlightSystem : MonoBehaviour {

	public float MaxSpeed = 10f;
	float level;

	public void SpeedUp(float value)
	{
		level = value;
	}

	void Update()
	{
		transform.position += transform.forward * (level * MaxSpeed * Time.deltaTime);
	}
}
