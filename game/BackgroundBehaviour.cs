/*
 * Turns the object slowly around rotateAround's position on the Z axis and snaps it back to its
 * start pose once its Z angle passes rotationAngle, after fanning its children out at Start.
 */
using UnityEngine;
using Irrelevant;

public class BackgroundBehaviour : MonoBehaviour
{
	public GameObject rotateAround;
	public float rotationAngle = 5;
	public float rotationTime = 1;
	
	private float currentAngle;
	private Quaternion initRotation;
	private Vector3 initPosition;
	
	// Use this for initialization
	void Start()
	{
		
		initRotation = transform.rotation;
		initPosition = transform.position;
		
		float angle = 0;
		foreach( Transform child in transform ) {
			child.RotateAround( rotateAround.transform.position, Vector3.forward, angle );
			// Each child is turned 22.5 degrees further than the one before it.
			angle += 22.5f;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		
		currentAngle = (Time.deltaTime/rotationTime*rotationAngle)%rotationAngle;
		transform.RotateAround( rotateAround.transform.position, Vector3.forward, currentAngle );
		
		if( transform.rotation.eulerAngles.z > rotationAngle ) {
			transform.rotation = initRotation;
			transform.position = initPosition;
		}
	}
}
