// Stands in for Realistic Car Controller's RCCCarControllerV2: only the engine switch that the scripts call; no driving.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public bool engineRunning = true;

	public void KillOrStartEngine (int state)
	{
		engineRunning = state == 1;
	}
}
