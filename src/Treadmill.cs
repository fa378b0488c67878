using UnityEngine;

/// <summary>
/// Pushes the touching player sideways at treadmillSpeed units per second.
/// </summary>
public class Treadmill : MonoBehaviour {

	//Move player
	public Transform player;

	//Move player speed
	public float treadmillSpeed;

	//Player on platform
	public bool isOn;
	
	private void FixedUpdate()
	{
		//Move player
		if (isOn)
			Move();
	}

	//Move player
	public void Move ()
	{
		// Moves the transform directly, beside physics, and Time.deltaTime here equals the fixed
		// step.
		player.position += new Vector3(treadmillSpeed, 0, 0) * Time.deltaTime;
	}

	private void OnCollisionEnter2D(Collision2D col)
	{
		//If player on platform
		if(col.gameObject.tag == "Player")
		{
			isOn = true;
		}
	}
	private void OnCollisionExit2D(Collision2D col)
	{
		//If player off platform
		if (col.gameObject.tag == "Player")
		{
			isOn = false;
		}
	}
}
