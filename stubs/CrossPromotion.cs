// Stands in for the cross-promotion plug-in: logs and keeps whether its icon shows.
using UnityEngine;

public class CrossPromotion : MonoBehaviour
{
	public bool iconShown;

	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void showCPIcon ()
	{
		iconShown = true;
		Debug.Log("CrossPromotion: icon shown");
	}

	public void hideCPIcon ()
	{
		iconShown = false;
		Debug.Log("CrossPromotion: icon hidden");
	}
}
