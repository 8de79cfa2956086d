/*
 * Sets up a level scene from the saved levelSelected number and tracks checkpoint progress. Start
 * picks and activates the vehicle, enables the matching Level_N child and the vehicle's Arrow
 * child, and moves both vehicles to the level's spawn points. Update then keeps the arrow aimed at
 * the first remaining checkpoint. CheckpointManager calls GetNextCheckpoint and WinGame, and
 * MainGameUIManager calls LoseGame when time runs out.
 */
using UnityEngine;
using System.Collections;

public class GameLogic : MonoBehaviour
{
	public GameObject bulldozer;
	public GameObject truck;
	public GameObject levelsContainer;
	private GameObject currentLevelGameObject;
	private GameObject vehicleToPlayWith;
	/// <summary>
	/// Expected to be 1 to 15, which are the only values SetUpVehicle handles; truckYAngle and
	/// dozerYAngle are indexed by level minus one.
	/// </summary>
	private int level;
	private GameObject arrow;

	public GameObject truckTrash;

	/// <summary>
	/// Per-level yaw in degrees, with index 0 for level 1, so each array needs an entry for every
	/// level that is played.
	/// </summary>
	public float[] truckYAngle;
	public float[] dozerYAngle;

	public GameObject mainCamera;
	
	void Start ()
	{
		level=PlayerPrefs.GetInt("levelSelected");
		// Must run before the Arrow search below, because it assigns vehicleToPlayWith.
		SetUpVehicle();
		
		foreach (Transform child in levelsContainer.transform) 
		{
			// For level 3 this matches the child named Level_3, and only that child is activated
			// and kept as currentLevelGameObject.
			if(child.name=="Level_"+level)
			{
				child.gameObject.SetActive(true);
				currentLevelGameObject=child.gameObject;
			}
		}

		foreach (Transform child in vehicleToPlayWith.transform) 
		{
			if(child.name=="Arrow")
			{
				child.gameObject.SetActive(true);
				arrow=child.gameObject;

			}
		}


		// Both spawn points are applied when present, even for a vehicle that is not being driven,
		// and only the Y rotation is replaced.
		foreach (Transform child in currentLevelGameObject.transform)
		{
			if(child.name=="TruckSpawnPoint")
			{
				truck.transform.localPosition=new Vector3(child.position.x,child.position.y,child.position.z);
				truck.transform.localEulerAngles=new Vector3(truck.transform.localEulerAngles.x,truckYAngle[(level-1)],truck.transform.localEulerAngles.z);
			}
			if(child.name=="BulldozerSpawnPoint")
			{
				bulldozer.transform.localPosition=new Vector3(child.position.x,child.position.y,child.position.z);
				bulldozer.transform.localEulerAngles=new Vector3(bulldozer.transform.localEulerAngles.x,dozerYAngle[(level-1)],bulldozer.transform.localEulerAngles.z);
			}
		}
		
	
	}

	void Update ()
	{
		// Reached checkpoints are destroyed, so child 0 of Checkpoints is the current target; it
		// is re-read every frame instead of tracking an index.
		foreach (Transform child in currentLevelGameObject.transform)
		{
			if(child.name=="Checkpoints")
			{
				arrow.GetComponent<LookAtTargetController>().Target=child.GetChild(0).transform;
			}
		}
	}

	/// <summary>
	/// CheckpointManager calls this just before destroying itself. Destroy takes effect at the end
	/// of the frame, so child 0 is still the reached checkpoint and child 1 is the one after it.
	/// </summary>
	public void GetNextCheckpoint()
	{
		foreach (Transform child in currentLevelGameObject.transform)
		{
			if(child.name=="Checkpoints")
			{
				child.GetChild(1).gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Waits 5 seconds of scaled time, then loads build scene 4; LoseGame does the same with scene
	/// 5.
	/// </summary>
	public IEnumerator WinGame()
	{
		yield return new WaitForSeconds(5);
		Application.LoadLevel(4);
	}

	public IEnumerator LoseGame()
	{
		yield return new WaitForSeconds(5);
		Application.LoadLevel(5);
	}

	/// <summary>
	/// Chooses the driven vehicle by level. Levels 1, 3, 6, 10, 11 and 15 use the bulldozer alone
	/// and level 2 the truck alone. Levels 5, 9, 12 and 14 use the truck with truckTrash shown.
	/// Levels 4, 7, 8 and 13 activate both vehicles and drive the bulldozer, with
	/// KillOrStartEngine(0) sent to the truck. Each branch points the camera at the driven vehicle
	/// and hides the other vehicle's camera button.
	/// </summary>
	public void SetUpVehicle()
	{
		if(level==1)
		{
			bulldozer.gameObject.SetActive(true);
			mainCamera.GetComponent<RCCCarCamera>().playerCar=bulldozer.transform;
			vehicleToPlayWith=bulldozer;
			GetComponent<MainGameUIManager>().truckCameraButton.SetActive(false);
		}

		else if(level==2)
		{
			truck.gameObject.SetActive(true);
			mainCamera.GetComponent<RCCCarCamera>().playerCar=truck.transform;
			vehicleToPlayWith=truck;
			GetComponent<MainGameUIManager>().dozerCameraButton.SetActive(false);
		}

		else if(level==3)
		{
			bulldozer.gameObject.SetActive(true);
			mainCamera.GetComponent<RCCCarCamera>().playerCar=bulldozer.transform;
			vehicleToPlayWith=bulldozer;
			GetComponent<MainGameUIManager>().truckCameraButton.SetActive(false);
		}

		else if(level==4)
		{
			bulldozer.gameObject.SetActive(true);
			truck.gameObject.SetActive(true);
			// Only level 4 also shows the trash held by the Lefter object's BulldozerLogic.
			GameObject.Find("Lefter").GetComponent<BulldozerLogic>().trash.gameObject.SetActive(true);
			mainCamera.GetComponent<RCCCarCamera>().playerCar=bulldozer.transform;
			truck.GetComponent<RCCCarControllerV2>().KillOrStartEngine(0);
			vehicleToPlayWith=bulldozer;
			GetComponent<MainGameUIManager>().truckCameraButton.SetActive(false);
		}

		else if(level==5)
		{
			truck.gameObject.SetActive(true);
			truckTrash.gameObject.SetActive(true);
			mainCamera.GetComponent<RCCCarCamera>().playerCar=truck.transform;
			vehicleToPlayWith=truck;
			GetComponent<MainGameUIManager>().dozerCameraButton.SetActive(false);
		}

		else if(level==6)
		{
			bulldozer.gameObject.SetActive(true);
			mainCamera.GetComponent<RCCCarCamera>().playerCar=bulldozer.transform;
			vehicleToPlayWith=bulldozer;
			GetComponent<MainGameUIManager>().truckCameraButton.SetActive(false);
		}

		else if(level==7)
		{
			bulldozer.gameObject.SetActive(true);
			truck.gameObject.SetActive(true);
			truck.GetComponent<RCCCarControllerV2>().KillOrStartEngine(0);
			mainCamera.GetComponent<RCCCarCamera>().playerCar=bulldozer.transform;
			vehicleToPlayWith=bulldozer;
			GetComponent<MainGameUIManager>().truckCameraButton.SetActive(false);
		}

		else if(level==8)
		{
			bulldozer.gameObject.SetActive(true);
			truck.gameObject.SetActive(true);
			truck.GetComponent<RCCCarControllerV2>().KillOrStartEngine(0);
			mainCamera.GetComponent<RCCCarCamera>().playerCar=bulldozer.transform;
			vehicleToPlayWith=bulldozer;
			GetComponent<MainGameUIManager>().truckCameraButton.SetActive(false);
		}

		else if(level==9)
		{
			truck.gameObject.SetActive(true);
			truckTrash.gameObject.SetActive(true);
			mainCamera.GetComponent<RCCCarCamera>().playerCar=truck.transform;
			vehicleToPlayWith=truck;
			GetComponent<MainGameUIManager>().dozerCameraButton.SetActive(false);
		}

		else if(level==10)
		{
			bulldozer.gameObject.SetActive(true);
			mainCamera.GetComponent<RCCCarCamera>().playerCar=bulldozer.transform;
			vehicleToPlayWith=bulldozer;
			GetComponent<MainGameUIManager>().truckCameraButton.SetActive(false);
		}

		else if(level==11)
		{
			bulldozer.gameObject.SetActive(true);
			mainCamera.GetComponent<RCCCarCamera>().playerCar=bulldozer.transform;
			vehicleToPlayWith=bulldozer;
			GetComponent<MainGameUIManager>().truckCameraButton.SetActive(false);
		}

		else if(level==12)
		{
			truck.gameObject.SetActive(true);
			truckTrash.gameObject.SetActive(true);
			mainCamera.GetComponent<RCCCarCamera>().playerCar=truck.transform;
			vehicleToPlayWith=truck;
			GetComponent<MainGameUIManager>().dozerCameraButton.SetActive(false);
		}

		else if(level==13)
		{
			bulldozer.gameObject.SetActive(true);
			truck.gameObject.SetActive(true);
			truck.GetComponent<RCCCarControllerV2>().KillOrStartEngine(0);
			mainCamera.GetComponent<RCCCarCamera>().playerCar=bulldozer.transform;
			vehicleToPlayWith=bulldozer;
			GetComponent<MainGameUIManager>().truckCameraButton.SetActive(false);
		}

		else if(level==14)
		{
			truck.gameObject.SetActive(true);
			truckTrash.gameObject.SetActive(true);
			vehicleToPlayWith=truck;
			mainCamera.GetComponent<RCCCarCamera>().playerCar=truck.transform;
			GetComponent<MainGameUIManager>().dozerCameraButton.SetActive(false);
		}

		else if(level==15)
		{
			bulldozer.gameObject.SetActive(true);
			mainCamera.GetComponent<RCCCarCamera>().playerCar=bulldozer.transform;
			vehicleToPlayWith=bulldozer;
			GetComponent<MainGameUIManager>().truckCameraButton.SetActive(false);
		}
	}
}
