using UnityEngine;
using System.Collections;

/// <summary>
/// Stage manager, found by the tag "GameManager"; shows the game over panel and, for a moment
/// after a G battery pickup, the G battery text.
/// </summary>
public class GameManager : MonoBehaviour {

	public GameObject gameOverUI;
	public GameObject batteryGText;

	public void GameOver (bool gameOver)
	{
		gameOverUI.SetActive(gameOver);
	}
	IEnumerator BatteryGText ()
	{
		batteryGText.SetActive(true);
		yield return new WaitForSeconds (1.0f);
		batteryGText.SetActive(false);
	}
}
