/*
 * A trigger volume that moves the level on when the player's vehicle enters it. Its flags are
 * checked in the order normal, drop, final drop, and trash-push applies only to the object named
 * Lefter. A reached checkpoint asks GameLogic to show the next one and then destroys itself, while
 * a final drop checkpoint stays and starts the win countdown.
 */
using UnityEngine;
public class CheckpointManager : MonoBehaviour
{
	public bool isNormalCheckpoint;
	public bool isDropCheckpoint;
	public bool isFinalDropCheckpoint;
	public bool isTrashPushCheckpoint;
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name=="Body" || other.gameObject.name=="Trash1")
		{
			if(isNormalCheckpoint)
			{
				GameObject.Find("ScriptManager").GetComponent<GameLogic>().GetNextCheckpoint();
				GameObject.Destroy(gameObject);
			}
			else if(isDropCheckpoint)
			{
				GameObject.Find("Lefter").GetComponent<BulldozerLogic>().DropTrash();
				GameObject.Destroy(gameObject);

			}
			else if(isFinalDropCheckpoint)
			{
				GameObject.Find("Lefter").GetComponent<BulldozerLogic>().DropTrash();
				// WinGame runs as a coroutine hosted on this object, so this branch does not
				// destroy it; destroying the host would stop the countdown.
				StartCoroutine(GameObject.Find("ScriptManager").GetComponent<GameLogic>().WinGame());
			}
		}

		if(other.gameObject.name=="TruckBody")
		{
			if(isNormalCheckpoint)
			{
				GameObject.Find("ScriptManager").GetComponent<GameLogic>().GetNextCheckpoint();
				GameObject.Destroy(gameObject);
			}
			
			else if(isFinalDropCheckpoint)
			{
				GameObject.Find("ScriptManager").GetComponent<GameLogic>().truck.GetComponent<RCCCarControllerV2>().KillOrStartEngine(0);
				StartCoroutine(GameObject.Find("ScriptManager").GetComponent<GameLogic>().WinGame());
			}
		}

		if(other.gameObject.name=="Lefter")
		{
			if(isTrashPushCheckpoint)
			{
				GameObject.Find("ScriptManager").GetComponent<MainGameUIManager>().EnableHelpText();
				GameObject.Find("ScriptManager").GetComponent<GameLogic>().GetNextCheckpoint();
				GameObject.Destroy(gameObject);
			}
		}
	}
}
