/*
 * Plays its AudioSource from Start, survives scene loads, and pauses or resumes that same source.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start ()
	{
		GetComponent<AudioSource>().Play();
	}

	public void pauseMusic ()
	{
		GetComponent<AudioSource>().Pause();
	}

	public void resumeMusic ()
	{
		GetComponent<AudioSource>().UnPause();
	}
}
