/*
 * Once scene 2 is fully streamed, restores normal time scale and loads scene 3.
 */
using UnityEngine;
public class Loading : MonoBehaviour
{

	void Update ()
	{
		if(Application.GetStreamProgressForLevel(2)==1)
		{
			Time.timeScale=1;
			Application.LoadLevel(3);
		}
	}
}
