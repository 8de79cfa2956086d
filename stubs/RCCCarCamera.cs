// Stands in for Realistic Car Controller's RCCCarCamera: each frame it stands distance behind and height above playerCar.
using System;
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
	public float distance = 10;
	public float height = 5;

	void LateUpdate ()
	{
		Vector3 car = playerCar.position;
		double yaw = playerCar.localEulerAngles.y * Math.PI / 180;
		transform.localPosition = new Vector3(car.x - distance * (float)Math.Sin(yaw), car.y + height, car.z - distance * (float)Math.Cos(yaw));
	}
}
