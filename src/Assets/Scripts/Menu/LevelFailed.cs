/*
 * Result screen shown after a level is lost. It restarts the menu music, shows the saved time
 * spent in whole seconds and offers either the main menu or a replay.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelFailed : MonoBehaviour
{
	public Text timeSpentText;
	void Start ()
	{
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().resumeMusic ();
		timeSpentText.text = "" + (Mathf.RoundToInt (PlayerPrefs.GetFloat ("timeSpentInGame")))+" SEC";
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd ();

	}
	
	public void mainMenuClicked()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		Application.LoadLevel(1);
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
	}
	
	public void moreAppsClicked()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		
	}
	
	public void replayClicked()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		Application.LoadLevel(2);
	}
}
