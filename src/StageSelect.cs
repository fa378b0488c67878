/*
 * Drives the stage-select menu: it starts music, locks stages beyond the saved progress, shows the
 * chosen stage's name in every name label, and loads that stage's scene. Progress comes from the
 * PlayerPrefs key stageReached, defaulting to 1, and the music volume comes from MuteMusic.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class StageSelect : MonoBehaviour {

	public Text[] txtStageName;
	public string[] stageName;
	public int stageId;
	public Button[] stageButtons;
	public Text[] txtStageButton;
	public GameObject[] batteryGIcon;
	public AudioSource audio;

	void Awake ()
	{
		audio.ignoreListenerVolume = true;
		audio.Play();
	}

	// Use this for initialization
	void Start ()
	{
		stageId = 0;
		
		for (int i = 0; i < txtStageName.Length; i++) 
		{
			txtStageName[i].text = stageName[stageId];
		}
		
		int stageReached = PlayerPrefs.GetInt("stageReached", 1);

		for( int i = 0; i < stageButtons.Length; i++ )
		{
			// Buttons are 0-based and stages 1-based: with stageReached 3, buttons 0 to 2 stay
			// usable and 3 onward are disabled.
			if( i + 1 > stageReached )
				stageButtons[i].interactable = false;
		}
		
		for (int i = 0; i < txtStageButton.Length; i++) 
		{
			if(i + 1 > stageReached)
			{
				txtStageButton[i].gameObject.SetActive(false);
				// Indexes batteryGIcon with the same i, so it needs at least as many entries as
				// txtStageButton.
				batteryGIcon[i].gameObject.SetActive(false);
			}
		}
		
		Time.timeScale = 1f;
		InitializeSound ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		BackAndroidStage ();
	}
	
	public void SelectStage( int i)
	{
		stageId = i;
		
		for (int j = 0; j < txtStageName.Length; j++) 
		{
			txtStageName[j].text = stageName[stageId];
		}

	}
	
	
	public void Play(int i)
	{
		// stageId is 0 until SelectStage picks a stage, so nothing loads before then; stageId 1
		// loads the scene named Stage1.
		if( stageId > 0 )
		{
			SceneManager.LoadScene("Stage" + stageId.ToString());
		}
	}
	
	public void ClearData ()
	{
		PlayerPrefs.DeleteAll ();
	}
	
	public void BackAndroidStage ()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			SceneManager.LoadScene("TitleScreen");
		}
	}
	
	public void Back ()
	{
		SceneManager.LoadScene("TitleScreen");
	}
	
	public void ResetTxtStageName()
	{
		for (int i = 0; i < txtStageName.Length; i++)
		{
			txtStageName[i].text =  "LEVEL " + (i + 1);
		}
	}
	
	public void InitializeSound()
	{
		// Any MuteMusic value other than 0 or 1 leaves the inspector volume unchanged.
		if(PlayerPrefs.GetInt("MuteMusic") == 1)
		{
			audio.volume = 0;
		}
		if(PlayerPrefs.GetInt("MuteMusic") == 0)
		{
			audio.volume = 0.85f;
		}
	}
}
