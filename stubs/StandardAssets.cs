// Stand-ins (not the originals) for the two Standard Assets scripts that the game uses but does not
// hold: the camera's SmoothFollow and the touch-pad Joystick. Only the members the game calls.
using UnityEngine;

/// <summary>The camera script that follows a target; the game only sets the target.</summary>
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
}

/// <summary>An on-screen touch pad; position runs from -1 to 1 on each axis as the finger moves it.</summary>
public class Joystick : MonoBehaviour
{
	public Vector2 position;
}
