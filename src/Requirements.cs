/*
 * Displays the saved batteryGQuant count as "x" plus the number; an unset key shows x0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Requirements : MonoBehaviour {

	public Text requirement;
	
	void Start () 
	{
		requirement.text = "x" + PlayerPrefs.GetInt ("batteryGQuant").ToString ();
	}
}
