/*
 * When a collider tagged "HardleCar" enters this trigger, torque in local space goes to this
 * object's Rigidbody. When it leaves, the torque goes to the other object's Rigidbody.
 */
using UnityEngine;

public class AddTarque : MonoBehaviour {


	public Vector3 torque;
	
	public ForceMode forcemode;




	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider collider)
	{


		if(collider.gameObject.tag=="HardleCar") {



			print ("into the rigidbody1");
			// If this object has no Rigidbody, entering does nothing.
			Rigidbody rigidbody = gameObject.GetComponent<Rigidbody >();
			
			if(rigidbody) {
				print ("into the rigidbodyyyyyyyyyyyyyyyyyy");
				rigidbody.AddRelativeTorque(torque, forcemode);
				print ("Trigger");
			}
		}
	}

	void OnTriggerExit(Collider collider)
	{

	
		if(collider.gameObject.tag=="HardleCar") {

			// Exit takes the Rigidbody from the other collider, not from this object.
			Rigidbody rigidbody = collider.GetComponent<Rigidbody >();
			
			if(rigidbody) {
				
				print ("into the rigidbody");
				rigidbody.AddRelativeTorque(torque, forcemode);
				print ("Trigger");
			
		}
		}
	}
}
