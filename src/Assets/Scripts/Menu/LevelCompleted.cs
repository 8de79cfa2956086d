/*
 * Result screen shown after a level is won. It unlocks the next level by writing 0 to its Locked
 * flag, shows the saved time spent, and lets the player replay or continue.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleted : MonoBehaviour
{
	public Text timeSpentText;
	private int levelCleared;
	void Start ()
	{
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().resumeMusic ();
		levelCleared=PlayerPrefs.GetInt ("levelSelected");
		timeSpentText.text = "" + (Mathf.RoundToInt (PlayerPrefs.GetFloat ("timeSpentInGame")));
		
		levelCleared++;
		
		PlayerPrefs.SetInt ("level"+levelCleared+"Locked",0);
		PlayerPrefs.Save ();
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
	}

	public void mainMenuClicked()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		Application.LoadLevel(1);
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
	}
	
	public void replayClicked()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		Application.LoadLevel(2);
	}

	public void moreAppsClicked()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();

	}

	/// <summary>
	/// levelCleared is already one past the level that was won. Clearing level 15 writes
	/// level16Locked, and this clamp makes Next Mission replay level 15.
	/// </summary>
	public void nextMissionClicked()
	{
		if(levelCleared>15)
			levelCleared=15;
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		PlayerPrefs.SetInt("levelSelected",levelCleared);
		PlayerPrefs.Save ();
		Application.LoadLevel(2);
	}
}
