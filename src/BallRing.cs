using UnityEngine;

public class BallRing : MonoBehaviour {

	public Vector3 speed;
	
	// Update is called once per frame
	void Update ()
	{
		// Speed is in degrees per frame, so spin rate follows frame rate.
		transform.Rotate(speed.x,speed.y,speed.z);
	}
}
