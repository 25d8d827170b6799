/*
 * Spins its object: Start sets the local Euler angles from the Start fields, and each Update adds
 * the Delta fields scaled by frame time, so they act as degrees per second.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
	public float StartX;
	public float StartY;
	public float StartZ;

	public float DeltaX;
	public float DeltaY;
	public float DeltaZ;

	private Transform _transform;

	void Start()
	{
		_transform = transform;
		_transform.localEulerAngles = new Vector3(StartX, StartY, StartZ);
	}

	void Update()
	{
		Vector3 eulerAngles = _transform.localEulerAngles;
		// The modulo applies only to the per-frame increment (DeltaX * Time.deltaTime), not to the
		// summed angle.
		eulerAngles.x += DeltaX * Time.deltaTime % 360;
		eulerAngles.y += DeltaY * Time.deltaTime % 360;
		eulerAngles.z += DeltaZ * Time.deltaTime % 360;
		_transform.localEulerAngles = eulerAngles;
	}
}
