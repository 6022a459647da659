/*
 * Delay seconds after a Player collides with the platform, makes its rigidbody non-kinematic so
 * that physics lets it fall.
 */
using UnityEngine;

public class PlatformFall: MonoBehaviour {

	//move platforms down
	public float Delay;

	void OnCollisionEnter2D(Collision2D coll) {

        
		if(coll.gameObject.CompareTag("Player"))
		{
			Invoke("fall", Delay);
		}

	}
	void fall()
	{
		GetComponent<Rigidbody2D>().isKinematic = false;
	}
}
