/*
 * Carries the object forward at the speed given to Initialize while it climbs ever faster, then
 * after 2.5 seconds swaps it for an effect and shows the stars.
 */
using UnityEngine;

public class LastLevelFinishMoment : MonoBehaviour
{
	private float gravity = 20.0f;
	private float speed;
	private float oldY;
	Vector3 direction = Vector3.forward;
	private float passedTime;
	private Vector3 moveDirection = Vector3.zero;
	private CharacterController controller;

	private float timeUntilExplosion = 2.5f;
	void Start()
	{
		controller = GetComponent<CharacterController>();
	}

	void Update()
	{

		passedTime += Time.deltaTime;

		if (passedTime < timeUntilExplosion)
		{
			moveDirection = direction;
			moveDirection *= speed;
			// Gravity is positive, so upward velocity grows by 20 each second, reaching about 20
			// after one second.
			moveDirection.y += oldY + gravity * Time.deltaTime;
			oldY = moveDirection.y;
			controller.Move(moveDirection * Time.deltaTime);
		}
		else
		{
			Instantiate(Resources.Load("StarsFusingEffect"), transform.position, transform.rotation);
			GetComponent<Renderer>().enabled = false;
			transform.FindChild("Particle System").particleSystem.Stop();
			GameObject.Find("EndTrigger").GetComponent<LastLevelFinishScript>().ShowStars();
			Camera.main.GetComponent<CamScript>().distance.y = Camera.main.GetComponent<CamScript>().distance.z = 0f;
			// Removes only this component, so the finishing step runs once and the object stays.
			Destroy(this);
		}
	}

	public void Initialize(float oldSpeed)
	{
		// Without this call speed stays zero and the object only rises.
		speed = oldSpeed;
	}
}
