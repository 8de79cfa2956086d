/*
 * Runs the bulldozer's lift through a pick-up and drop cycle. An object named Trash entering the
 * trigger is destroyed, the trash object is activated, the vehicle's Rigidbody is made kinematic
 * and the lift starts tilting up. DropTrash, called from CheckpointManager, tilts it back and
 * hides the trash. Update reads the moveLiftUp and moveLiftDown flags that these two set.
 */
using UnityEngine;
using System.Collections;

public class BulldozerLogic : MonoBehaviour
{
	public GameObject bulldozer;
	public GameObject trash;
	public Transform trashTransform;

	public GameObject dropTrash;
	private bool moveLiftUp;
	private bool moveLiftDown;
	void Start ()
	{
	
	}

	void Update ()
	{
		if(moveLiftUp)
		{
			// localEulerAngles.x lies in 0 to 360, so a -0.3 step from 0 wraps to 359.7. Stepping
			// continues until x reaches 345, which takes about 50 frames, and each of those frames
			// starts another 3-second StartEngine coroutine.
			if(transform.localEulerAngles.x>345)
			{
				moveLiftDown=false;
				transform.Rotate(-0.3f,0,0);
				bulldozer.GetComponent<Rigidbody>().isKinematic=false;
				StartCoroutine(StartEngine());
			}
		}

		if(moveLiftDown)
		{
			if(transform.localEulerAngles.x<359)
			{
				moveLiftUp=false;
				transform.Rotate(0.3f,0,0);
				bulldozer.GetComponent<Rigidbody>().isKinematic=false;
				trash.gameObject.SetActive(false);
				StartCoroutine(StartEngine());
			}
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name=="Trash")
		{
			GameObject.Destroy(other.gameObject);
			trash.gameObject.SetActive(true);
			bulldozer.GetComponent<RCCCarControllerV2>().KillOrStartEngine(0);
			bulldozer.GetComponent<Rigidbody>().isKinematic=true;
			moveLiftUp=true;



		}
	}

	public void DropTrash()
	{
		moveLiftDown=true;
		bulldozer.GetComponent<RCCCarControllerV2>().KillOrStartEngine(0);
		bulldozer.GetComponent<Rigidbody>().isKinematic=true;
	}

	IEnumerator StartEngine()
	{
		yield return new WaitForSeconds(3);
		bulldozer.GetComponent<RCCCarControllerV2>().KillOrStartEngine(1);
	}
}
