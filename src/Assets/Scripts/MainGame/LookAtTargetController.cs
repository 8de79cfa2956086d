/*
 * Turns its object every frame, after Update, to face Target.
 */
using UnityEngine;

public class LookAtTargetController : MonoBehaviour
{
	public Transform Target;

	void LateUpdate ()
	{
		transform.LookAt(Target);
	}
}
