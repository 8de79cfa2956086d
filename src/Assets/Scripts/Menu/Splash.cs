/*
 * Unlocks only level 1 on first run, resets every level's time from levelTimes on each run, then
 * loads scene 1.
 */
using UnityEngine;

public class Splash : MonoBehaviour
{
	public int[] levelTimes;

	void Start ()
	{
		bool firstRun=!PlayerPrefs.HasKey("level1Locked");
		for(int i=1;i<=15;i++)
		{
			if(firstRun)
			{
				PlayerPrefs.SetInt("level"+i+"Locked",i==1?0:1);
			}
			PlayerPrefs.SetInt("level"+i+"Time",levelTimes[i-1]);
		}
		PlayerPrefs.Save();
		Application.LoadLevel(1);
	}
}
