/*
 * Swaps the battery icon to batteryOk when the saved key "score" plus stageId (for example score4)
 * holds 1; otherwise the scene's sprite stays.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageRank : MonoBehaviour {
	[SerializeField]
	private int stageId;
	public Image batterySprite;
	public Sprite batteryOk;

	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetInt ("score" + stageId.ToString ()) == 1)
		{
			batterySprite.sprite = batteryOk;

		}

	}
}
