/*
 * Handles the player's collisions: a hit on its "Body" collider ends the game through the camera's
 * GameController, and entering a ring trigger scores that ring.
 */
using UnityEngine;

public class Detection : MonoBehaviour {

		public GameObject  Destroyed;
		AudioClip clip;
		AudioSource audiosource;
		bool isCollided;
		void Start()
		{
		 		isCollided=false;
				// The clip is loaded from Resources once and played on each ring pass in
				// OnTriggerEnter.
				clip=(AudioClip)Resources.Load("Sounds/CoinGrab",typeof(AudioClip));

		}
		void OnCollisionStay(Collision collision)
		{
				// Contact between "Body" and anything not tagged "Points" or "Walls" ends the run
				// once. isCollided and the break stop a second explosion in the same frame.
				foreach (ContactPoint contact in collision.contacts) {
					  	
						if(contact.thisCollider.tag=="Body"&&contact.otherCollider.tag!="Points"&&!GameController.isGameover)
						{
								if((contact.otherCollider.tag!="Walls")&&!isCollided)
								{
										GameObject explosion=(GameObject)Instantiate(Destroyed,transform.position,transform.rotation);
										// The camera is looked up by name each time, and it turns
										// toward the spawned explosion before the game-over
										// message starts.
										GameObject.Find("FlightCamera").transform.LookAt(explosion.transform);
										GameObject.Find("FlightCamera").GetComponent<GameController>().GameOverMessage(3);
										Destroy(transform.gameObject);
										isCollided=true;
										break;
								}
						}
			
				}
		}

		void OnTriggerEnter(Collider collider)
		{   
			Debug.Log("Enter");
			if(collider.gameObject.tag=="Points")
			{
					collider.gameObject.animation.Play();
					GameObject.Find("FlightCamera").SendMessage("Score", SendMessageOptions.DontRequireReceiver);
					// Disabling the ring's collider stops one ring from scoring twice if the
					// trigger is entered again.
					collider.GetComponent<BoxCollider>().enabled = false;
					audio.PlayOneShot(clip);
					Debug.Log("Enter");
			}
		
		}
}
