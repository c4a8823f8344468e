using UnityEngine;

[System.Serializable]
public partial class Speedo : MonoBehaviour {

	public Texture2D	dialTex;
	public Texture2D	needleTex;
	public Vector2 		dialPos	= new Vector2(0,0);
	public float		topSpeed;	//the highest speed
	public float		stopAngle;	//the angle of the needle when the car isn't moving
	public float 		topSpeedAngle;	//the angle of the needle when the car is moving at top speed
	[System.NonSerialized]
	public static float speed = 0;	//the car's speed
	public GameObject 	car;
	public float 		scaleImage;
	public Vector2		TexturesNativeResolution = new Vector2(800,600);

	public virtual void Start () {
		// Expects this object to be a child of the car, which needs a rigidbody.
		car = gameObject.transform.parent.gameObject;
	}

	public virtual void OnGUI () {
		if (networkView.isMine == true) {
			// Keeps the aspect ratio: a 1600x900 screen gives min(2, 1.5) = 1.5.
			scaleImage = Mathf.Min(Screen.width / TexturesNativeResolution.x, Screen.height / TexturesNativeResolution.y);		
			//draw the speedometer dial texture from the top left
			GUI.DrawTexture(new Rect(dialPos.x, dialPos.y, dialTex.width * scaleImage, dialTex.height * scaleImage), dialTex);
		
			//find the centre of the dial, we need this to draw the needle and to set the pivot point for the needle rotation
			Vector2 dialCentre = new Vector2 (dialPos.x + dialTex.width / 2 * scaleImage, dialPos.y + dialTex.height / 2 * scaleImage);
		
			//if you need to rotate a GUI texture around a different pivot point you will need to adjust the matrix
			//let's store the original matrix so we can restore it later
			Matrix4x4 previousGUIMatrix = GUI.matrix;
		
			//what proportion of the way through our speed range are we at right now?
			float speedFactor = speed / topSpeed;			
			//use this to calculate what angle the needle should be at
			float needleRotation = Mathf.Lerp(stopAngle, topSpeedAngle, speedFactor);
			//rotate the GUI around the dial's centre by our required angle
			GUIUtility.RotateAroundPivot(needleRotation, dialCentre);
		
			//now draw the needle texture
			//we need to make sure it is vertically centred, otherwise it'll rotate around the top
			GUI.DrawTexture(new Rect(dialCentre.x, dialCentre.y - needleTex.height * scaleImage / 2, needleTex.width * scaleImage, needleTex.height * scaleImage), needleTex);
		
			//restore the original matrix so that anything else we want to draw is not rotated
			GUI.matrix = previousGUIMatrix;						
			// work out how fast the car is going
			speed = ForwardSpeed();
		}
	}

	/// <summary>
	/// Units per second along the car's facing; negative when reversing.
	/// </summary>
	public virtual float ForwardSpeed () {
		return Vector3.Dot(car.rigidbody.velocity, car.transform.forward);
	}

}
