/*
 * Runs the title screen: it plays music, picks a background from saved progress, and handles the
 * play, options, quit and mute controls. Progress (stageReached, defaulting to 1) and the battery
 * total (batteryGQuant) are read from PlayerPrefs before the background is chosen. PlayGame only
 * works once the one-second StartGame delay has set start. The options and quit panels are
 * mutually exclusive, and each hides the play object while open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleScreen : MonoBehaviour {

	private bool start;
	public Sprite[] BGSprites;
	public Image BG;
	public int stageReached;
	public AudioSource audio;

	public GameObject quitPanel;
	public GameObject play;
	public GameObject optionsPanel;
	
	private bool options;
	private bool quit;

	public bool isMute;
	[SerializeField] 
	private Text muteText;
	[SerializeField] 
	private int batteryGQtd;
	// Use this for initialization
	void Awake () 
	{
		start = false;
		stageReached = PlayerPrefs.GetInt("stageReached", 1);
		// Lets this music ignore AudioListener.volume, which the mute toggle sets, so muting sound
		// does not silence it.
		audio.ignoreListenerVolume = true;
		audio.Play();
	}
	void Start ()
	{
		// Read in Start because ChangeBG, called right after, needs it alongside stageReached from
		// Awake.
		batteryGQtd = PlayerPrefs.GetInt("batteryGQuant");
		StartCoroutine ("StartGame"); 
		ChangeBG ();
		InitializeSound ();

		quitPanel.SetActive (false);
		optionsPanel.SetActive (false);
		play.SetActive(true);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		BackAndroidStage ();
	}
	IEnumerator StartGame ()
	{
		yield return new WaitForSeconds (1.0f);
		start = true;
		yield return null;
	}
	public void ChangeBG ()
	{	
		// Checks run in order and a later match overrides an earlier one, so the furthest world
		// whose battery count is met wins. If none matches, the sprite is left unchanged.
		if(stageReached > 0 && stageReached <= 6 && batteryGQtd < 2 )
		{
			BG.sprite = BGSprites[0];
		}
		// Example: stageReached 12 with batteryGQtd 7 matches this check and the next, ending on
		// BGSprites[2]; stageReached 12 with 1 battery matches nothing and keeps the current
		// sprite.
		if(stageReached >= 6 && batteryGQtd >= 2)
		{
			BG.sprite = BGSprites[1];
		}
		if(stageReached >= 11 && batteryGQtd >= 5)
		{
			BG.sprite = BGSprites[2];
		}
		if(stageReached >= 16 && batteryGQtd >= 10)
		{
			BG.sprite = BGSprites[3];
		}
		if(stageReached >= 21 && batteryGQtd >= 15)
		{
			BG.sprite = BGSprites[4];
		}
		if(stageReached >= 26 && batteryGQtd >= 20)
		{
			BG.sprite = BGSprites[5];
		}
		if(stageReached >= 31 && batteryGQtd >= 25)
		{
			BG.sprite = BGSprites[6];
		}
		if(stageReached >= 36 && batteryGQtd >= 30)
		{
			BG.sprite = BGSprites[7];
		}
		if(stageReached >= 41 && batteryGQtd >= 35)
		{
			BG.sprite = BGSprites[8];
		}
		if(stageReached >= 46 && batteryGQtd >= 40)
		{
			BG.sprite = BGSprites[9];
		}

	}
	public void InitializeSound ()
	{
		// Values other than 0 or 1 leave both the volume and the mute text as they are.
		if(PlayerPrefs.GetInt("MuteSound") == 1)
		{
			isMute = true;
			AudioListener.volume = 0;
			muteText.transform.localPosition = new Vector3(-0.72f, 1.5f, 0f);
			muteText.text = "X";
		}
		if(PlayerPrefs.GetInt("MuteSound") == 0)
		{
			AudioListener.volume = 1f;
			muteText.text = string.Empty;
		}
	}
	public void PlayGame () 
	{
		if(start)
		{
			SceneManager.LoadScene("StageSelect");
		}
	}
	public void BackAndroidStage ()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			// Escape does nothing while the options or quit panel is open; otherwise it opens the
			// quit panel.
			if(options || quit)
			{
				
			}
			else
			{
				quit = true;
				quitPanel.SetActive(true);
                play.SetActive(false);
            }


        }
	}
	public void Options ()
	{
		if(!options && !quit)
		{
			optionsPanel.SetActive(true);
			play.SetActive(false);
			options = true;
		}
	}
	public void CloseOptions ()
	{
		if(options)
		{
			optionsPanel.SetActive(false);
			play.SetActive(true);
			options = false;
		}
	}
	public void Mute()
	{
		// Toggles the global volume and stores the choice in MuteSound so InitializeSound restores
		// it next time.
		isMute = !isMute;
		
		AudioListener.volume = isMute ? 0 : 1;
		
		if (isMute)
		{
			muteText.transform.localPosition = new Vector3(-0.72f, 1.5f, 0f);
			muteText.text = "X";
			PlayerPrefs.SetInt("MuteSound", 1);
		}

		if(!isMute)
		{
			muteText.text = string.Empty;
			PlayerPrefs.SetInt("MuteSound", 0);
		}
	}
	public void ConfirmExitGame () 
	{
		Application.Quit();
	}
	public void CancelExitGame ()
	{
		quitPanel.SetActive(false);
		play.SetActive(true);
		quit = false;
	}
}
