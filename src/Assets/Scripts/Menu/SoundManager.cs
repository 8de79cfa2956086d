/*
 * Survives scene loads and plays its AudioSource whenever playSound is called.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void playSound ()
	{
		GetComponent<AudioSource>().Play();
	}
}
