/*
 * Runs the in-level countdown, pause menu, help text and camera views. Start reads the level's
 * time limit from PlayerPrefs, and Update counts it down and starts GameLogic.LoseGame once it is
 * below zero. Update also saves the elapsed time that the result screens display.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class MainGameUIManager : MonoBehaviour
{
	public GameObject pauseContainer;
	public Text timeRemaining;
	private float timer;
	private float timeSpend;
	public GameObject mainCamera;
	public Text trashHelpText;
	public GameObject truckCameraButton;
	public GameObject dozerCameraButton;
	private int cameraView=1;
	void Start ()
	{
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().pauseMusic ();
		// The limit is stored under a key such as level3Time; a value of 125 seconds is shown as
		// 02:05.
		string minutes = Mathf.Abs (Mathf.Floor (PlayerPrefs.GetInt( "level"+ (PlayerPrefs.GetInt("levelSelected")+"Time") ) / 60)).ToString ("00");
		string seconds = Mathf.Abs (Mathf.Floor (PlayerPrefs.GetInt ("level"+ (PlayerPrefs.GetInt("levelSelected")+"Time") ) % 60)).ToString ("00");
		timeRemaining.text = minutes + ":" + seconds;
		timer =PlayerPrefs.GetFloat("level"+ (PlayerPrefs.GetInt("levelSelected")+"Time") );
	}

	void Update ()
	{

		// Time.deltaTime is scaled, so both counters stop while PauseClicked has set timeScale to
		// 0.
		timer = timer - Time.deltaTime;
		timeSpend=timeSpend+Time.deltaTime;
		// Saved every frame under timeSpentInGame so that LevelCompleted and LevelFailed can read
		// it after the scene changes.
		PlayerPrefs.SetFloat ("timeSpentInGame", timeSpend);
		PlayerPrefs.Save ();
		string minutes = Mathf.Abs (Mathf.Floor (timer / 60)).ToString ("00");
		string seconds = Mathf.Abs (Mathf.Floor (timer % 60)).ToString ("00");
		timeRemaining.text = minutes + ":" + seconds;
		if(timer<0)
		{
			StartCoroutine(GetComponent<GameLogic>().LoseGame());
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			PauseClicked ();
		}

	}
	public void PauseClicked(){
		
		pauseContainer.gameObject.SetActive (true);
		Time.timeScale = 0;
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
	}
	public void ResumeClicked()
	{
		pauseContainer.gameObject.SetActive (false);
		Time.timeScale = 1;
	}
	public void ReplayClicked()
	{
		Application.LoadLevel(2);
	}
	
	public void MainMenuClicked()
	{
		// timeScale carries across scene loads, so it is reset to 1 before leaving a level that
		// may be paused.
		Time.timeScale = 1;
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().resumeMusic ();
		
		Application.LoadLevel(1);
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
	}

	public void EnableHelpText()
	{
		Debug.Log("Here");
		trashHelpText.text="Push the trash to the highlighted zone";
		StartCoroutine(DisableHelpText());
	}

	IEnumerator DisableHelpText()
	{
		yield return new WaitForSeconds(3);
		trashHelpText.text=string.Empty;
	}

	/// <summary>
	/// Cycles views 1, 2, 3 and back to 1 by setting the camera's distance and height. cameraView
	/// is shared with TruckCameraClicked, which uses the same distances but heights of 6 and 4
	/// where this uses 8 and 5.
	/// </summary>
	public void BulldozerCameraClicked()
	{
		if(cameraView==1)
		{
			cameraView=2;
			mainCamera.GetComponent<RCCCarCamera>().distance=15;
			mainCamera.GetComponent<RCCCarCamera>().height=8;
		}
		else if(cameraView==2)
		{
			cameraView=3;
			mainCamera.GetComponent<RCCCarCamera>().distance=7;
			mainCamera.GetComponent<RCCCarCamera>().height=15;
		}
		else if(cameraView==3)
		{
			cameraView=1;
			mainCamera.GetComponent<RCCCarCamera>().distance=10;
			mainCamera.GetComponent<RCCCarCamera>().height=5;
		}
	}

	public void TruckCameraClicked()
	{
		if(cameraView==1)
		{
			cameraView=2;
			mainCamera.GetComponent<RCCCarCamera>().distance=15;
			mainCamera.GetComponent<RCCCarCamera>().height=6;
		}
		else if(cameraView==2)
		{
			cameraView=3;
			mainCamera.GetComponent<RCCCarCamera>().distance=7;
			mainCamera.GetComponent<RCCCarCamera>().height=15;
		}
		else if(cameraView==3)
		{
			cameraView=1;
			mainCamera.GetComponent<RCCCarCamera>().distance=10;
			mainCamera.GetComponent<RCCCarCamera>().height=4;
		}
	}
}
