/*
 * Drives a sliding world-selection menu. Start loads the reached stage count and battery total
 * from PlayerPrefs, locks every next button, then moves toward the highest world those two numbers
 * qualify for. NavigateTo picks a target offset of 350 units per world, and Update eases the menu
 * container toward it each frame. Every frame, UnlockButtons and then Requirement re-apply paired
 * rules, a stage threshold of 5 per step and a rising battery threshold: they open next buttons
 * with their images and show a notice where the stage count is met but batteries fall short.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldSelect : MonoBehaviour
{
    /// <summary>
    /// Its anchoredPosition3D is eased each frame toward desiredMenuPosition, so all world panels
    /// move together as one strip.
    /// </summary>
    public RectTransform menuContainer;
    public Transform[] worldPanel;
    /// <summary>
    /// Written only by NavigateTo; it starts at Vector3.zero, the offset for the first world, until
    /// something navigates.
    /// </summary>
    private Vector3 desiredMenuPosition;

    //botões next
    public Button[] btnNext;

    /// <summary>
    /// Indexed in step with btnNext: UnlockButtons hides requirements[k] in the same block that
    /// opens btnNext[k], and Requirement shows it when that step's stage test passes but its
    /// battery test fails.
    /// </summary>
    public GameObject[] requirements;


    //imagens botões next
    public GameObject[] btnNextImg;

    //Estágios alcançados no jogo
    public int stageReached;

    /// <summary>
    /// Every CallArea method uses this reference, so it must be assigned before Start runs
    /// CallNextWorld.
    /// </summary>
    public StageSelect stageSelect;

    //Proporção de baterias referente ao numero da World que o player deve buscar
    [SerializeField]
    private int batteryGQtd;

    /// <summary>
    /// Start reads PlayerPrefs once and overwrites any inspector value of batteryGQtd. Update
    /// re-applies the rules from these fields each frame, but nothing here reads PlayerPrefs again,
    /// so saved changes appear only when Start runs on a new instance.
    /// </summary>
    private void Start()
    {
        // Both keys default to 1 when absent, and 1 passes no stage threshold, so a fresh save
        // ends Start with every button locked and the menu at the first world.
        stageReached = PlayerPrefs.GetInt("stageReached", 1);
        batteryGQtd = PlayerPrefs.GetInt("batteryGQuant", 1);

        // The loop runs over btnNext's length and indexes btnNextImg with the same i, so
        // btnNextImg needs at least as many entries as btnNext.
        for(int i = 0; i < btnNext.Length;i++)
        {
            // For a GameObject, .gameObject returns the object itself, so this deactivates the
            // image object directly.
            btnNextImg[i].gameObject.SetActive(false);
            btnNext[i].interactable = false;
        }

        // Runs after the lock-down loop and only moves the menu and resets stageSelect; it changes
        // no button, so unlocking waits for the first Update.
        CallNextWorld();
    }

    private void Update()
    {
        // With t fixed at 0.1 the container covers a tenth of the remaining gap each frame: going
        // from 0 to -350 it reaches -35, then -66.5, then about -94.9, so the glide is measured in
        // frames rather than seconds.
        menuContainer.anchoredPosition3D = Vector3.Lerp(
            menuContainer.anchoredPosition3D,
            desiredMenuPosition,
            0.1f);

        // Both rule methods run every frame, so a change to the public stageReached made while the
        // menu is open shows on the next frame.
        UnlockButtons();
        Requirement();
    }

    /// <summary>
    /// The offset for index i is 350 * i units to the left, so index 3 gives (-1050, 0, 0). Any
    /// index outside 0 to 9 takes the default label, which shares case 0 and returns to the first
    /// world.
    /// </summary>
    private void NavigateTo(int menuIndex)
    {
        switch (menuIndex)
        {
            default:
            case 0:
                desiredMenuPosition = Vector3.zero;
                break;
            case 1:
                desiredMenuPosition = Vector3.left * 350;
                break;
            case 2:
                desiredMenuPosition = Vector3.left * 700;
                break;
            case 3:
                desiredMenuPosition = Vector3.left * 1050;
                break;
            case 4:
                desiredMenuPosition = Vector3.left * 1400;
                break;
            case 5:
                desiredMenuPosition = Vector3.left * 1750;
                break;            
            case 6:
                desiredMenuPosition = Vector3.left * 2100;
                break;
            case 7:
                desiredMenuPosition = Vector3.left * 2450;
                break;
            case 8:
                desiredMenuPosition = Vector3.left * 2800;
                break;
            case 9:
                desiredMenuPosition = Vector3.left * 3150;
                break;
        }
    }

    /// <summary>
    /// The ten CallArea methods differ only in the index they pass to NavigateTo: CallAreaN uses N
    /// - 1, so CallArea1 targets x 0 and CallArea10 targets x -3150.
    /// </summary>
    public void CallArea1()
    {
        NavigateTo(0);
        stageSelect.ResetTxtStageName();
        stageSelect.stageId = 0;
    }

    public void CallArea2()
    {
        NavigateTo(1);
        stageSelect.ResetTxtStageName();
        stageSelect.stageId = 0;
    }

    public void CallArea3()
    {
        NavigateTo(2);
        stageSelect.ResetTxtStageName();
        stageSelect.stageId = 0;
    }

    public void CallArea4()
    {
        NavigateTo(3);
        stageSelect.ResetTxtStageName();
        stageSelect.stageId = 0;
    }

    public void CallArea5()
    {
        NavigateTo(4);
        stageSelect.ResetTxtStageName();
        stageSelect.stageId = 0;
    }

    public void CallArea6()
    {
        NavigateTo(5);
        stageSelect.ResetTxtStageName();
        stageSelect.stageId = 0;
    }

    public void CallArea7()
    {
        NavigateTo(6);
        stageSelect.ResetTxtStageName();
        stageSelect.stageId = 0;
    }

    public void CallArea8()
    {
        NavigateTo(7);
        stageSelect.ResetTxtStageName();
        stageSelect.stageId = 0;
    }

    public void CallArea9()
    {
        NavigateTo(8);
        stageSelect.ResetTxtStageName();
        stageSelect.stageId = 0;
    }

    public void CallArea10()
    {
        NavigateTo(9);
        stageSelect.ResetTxtStageName();
        stageSelect.stageId = 0;
    }

    /// <summary>
    /// Checks ten cumulative steps. For k from 1 to 9, step k needs stageReached above 5k and a
    /// battery count of at least 2 when k is 1, or 5(k - 1) otherwise. It enables the first k next
    /// buttons and their images and hides the first k notices. The method only ever sets things on,
    /// and notices off; Start is the only place that locks. Example: stageReached 17 with 6
    /// batteries passes steps 1 and 2 and fails step 3 on batteries, so buttons 0 and 1 open.
    /// </summary>
    public void UnlockButtons()
    {
        // No block has an upper stage bound, so every step whose battery count is met stays open
        // at any higher stage count. At stageReached 11 with 5 or more batteries, both this block
        // and the next one run.
        if(stageReached > 5 && batteryGQtd >= 2)
        {
            btnNextImg[0].gameObject.SetActive(true);
            btnNext[0].interactable = true;
            requirements[0].gameObject.SetActive(false);

        }

        // This step needs btnNext, btnNextImg and requirements to hold at least two entries; each
        // later step raises that minimum by one.
        if ((stageReached  > 10) && batteryGQtd >= 5)
        {
            btnNextImg[0].gameObject.SetActive(true);
            btnNextImg[1].gameObject.SetActive(true);
            btnNext[0].interactable = true;
            btnNext[1].interactable = true;

            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
        }

        if ((stageReached > 15) && batteryGQtd >= 10)
        {
            btnNextImg[0].gameObject.SetActive(true);
            btnNextImg[1].gameObject.SetActive(true);
            btnNextImg[2].gameObject.SetActive(true);
            btnNext[0].interactable = true;
            btnNext[1].interactable = true;
            btnNext[2].interactable = true;

            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);


        }

        if ((stageReached > 20) && batteryGQtd >= 15)
        {
            btnNextImg[0].gameObject.SetActive(true);
            btnNextImg[1].gameObject.SetActive(true);
            btnNextImg[2].gameObject.SetActive(true);
            btnNextImg[3].gameObject.SetActive(true);
            btnNext[0].interactable = true;
            btnNext[1].interactable = true;
            btnNext[2].interactable = true;
            btnNext[3].interactable = true;
            
            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);
            requirements[3].gameObject.SetActive(false);

        }
        if ((stageReached > 25) && batteryGQtd >= 20)
        {
            btnNextImg[0].gameObject.SetActive(true);
            btnNextImg[1].gameObject.SetActive(true);
            btnNextImg[2].gameObject.SetActive(true);
            btnNextImg[3].gameObject.SetActive(true);
            btnNextImg[4].gameObject.SetActive(true);
            btnNext[0].interactable = true;
            btnNext[1].interactable = true;
            btnNext[2].interactable = true;
            btnNext[3].interactable = true;
            btnNext[4].interactable = true;

            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);
            requirements[3].gameObject.SetActive(false);
            requirements[4].gameObject.SetActive(false);

        }

        if ((stageReached > 30) && batteryGQtd >= 25)
        {
            btnNextImg[0].gameObject.SetActive(true);
            btnNextImg[1].gameObject.SetActive(true);
            btnNextImg[2].gameObject.SetActive(true);
            btnNextImg[3].gameObject.SetActive(true);
            btnNextImg[4].gameObject.SetActive(true);
            btnNextImg[5].gameObject.SetActive(true);
            btnNext[0].interactable = true;
            btnNext[1].interactable = true;
            btnNext[2].interactable = true;
            btnNext[3].interactable = true;
            btnNext[4].interactable = true;
            btnNext[5].interactable = true;

            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);
            requirements[3].gameObject.SetActive(false);
            requirements[4].gameObject.SetActive(false);
            requirements[5].gameObject.SetActive(false);

        }

        if ((stageReached > 35) && batteryGQtd >= 30)
        {
            btnNextImg[0].gameObject.SetActive(true);
            btnNextImg[1].gameObject.SetActive(true);
            btnNextImg[2].gameObject.SetActive(true);
            btnNextImg[3].gameObject.SetActive(true);
            btnNextImg[4].gameObject.SetActive(true);
            btnNextImg[5].gameObject.SetActive(true);
            btnNextImg[6].gameObject.SetActive(true);
            btnNext[0].interactable = true;
            btnNext[1].interactable = true;
            btnNext[2].interactable = true;
            btnNext[3].interactable = true;
            btnNext[4].interactable = true;
            btnNext[5].interactable = true;
            btnNext[6].interactable = true;

            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);
            requirements[3].gameObject.SetActive(false);
            requirements[4].gameObject.SetActive(false);
            requirements[5].gameObject.SetActive(false);
            requirements[6].gameObject.SetActive(false);
        }

        if ((stageReached > 40) && batteryGQtd >= 35)
        {
            btnNextImg[0].gameObject.SetActive(true);
            btnNextImg[1].gameObject.SetActive(true);
            btnNextImg[2].gameObject.SetActive(true);
            btnNextImg[3].gameObject.SetActive(true);
            btnNextImg[4].gameObject.SetActive(true);
            btnNextImg[5].gameObject.SetActive(true);
            btnNextImg[6].gameObject.SetActive(true);
            btnNextImg[7].gameObject.SetActive(true);
            btnNext[0].interactable = true;
            btnNext[1].interactable = true;
            btnNext[2].interactable = true;
            btnNext[3].interactable = true;
            btnNext[4].interactable = true;
            btnNext[5].interactable = true;
            btnNext[6].interactable = true;
            btnNext[7].interactable = true;

            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);
            requirements[3].gameObject.SetActive(false);
            requirements[4].gameObject.SetActive(false);
            requirements[5].gameObject.SetActive(false);
            requirements[6].gameObject.SetActive(false);
            requirements[7].gameObject.SetActive(false);
        }

        if ((stageReached > 45) && batteryGQtd >= 40)
        {
            btnNextImg[0].gameObject.SetActive(true);
            btnNextImg[1].gameObject.SetActive(true);
            btnNextImg[2].gameObject.SetActive(true);
            btnNextImg[3].gameObject.SetActive(true);
            btnNextImg[4].gameObject.SetActive(true);
            btnNextImg[5].gameObject.SetActive(true);
            btnNextImg[6].gameObject.SetActive(true);
            btnNextImg[7].gameObject.SetActive(true);
            btnNextImg[8].gameObject.SetActive(true);
            btnNext[0].interactable = true;
            btnNext[1].interactable = true;
            btnNext[2].interactable = true;
            btnNext[3].interactable = true;
            btnNext[4].interactable = true;
            btnNext[5].interactable = true;
            btnNext[6].interactable = true;
            btnNext[7].interactable = true;
            btnNext[8].interactable = true;

            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);
            requirements[3].gameObject.SetActive(false);
            requirements[4].gameObject.SetActive(false);
            requirements[5].gameObject.SetActive(false);
            requirements[6].gameObject.SetActive(false);
            requirements[7].gameObject.SetActive(false);
            requirements[8].gameObject.SetActive(false);
        }

        // This final step tests only the stage count, so above 50 every button opens whatever the
        // battery total. It indexes ten entries in btnNext and btnNextImg but only nine in
        // requirements.
        if (stageReached > 50)
        {
            btnNextImg[0].gameObject.SetActive(true);
            btnNextImg[1].gameObject.SetActive(true);
            btnNextImg[2].gameObject.SetActive(true);
            btnNextImg[3].gameObject.SetActive(true);
            btnNextImg[4].gameObject.SetActive(true);
            btnNextImg[5].gameObject.SetActive(true);
            btnNextImg[6].gameObject.SetActive(true);
            btnNextImg[7].gameObject.SetActive(true);
            btnNextImg[8].gameObject.SetActive(true);
            btnNextImg[9].gameObject.SetActive(true);
            btnNext[0].interactable = true;
            btnNext[1].interactable = true;
            btnNext[2].interactable = true;
            btnNext[3].interactable = true;
            btnNext[4].interactable = true;
            btnNext[5].interactable = true;
            btnNext[6].interactable = true;
            btnNext[7].interactable = true;
            btnNext[8].interactable = true;
            btnNext[9].interactable = true;

            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);
            requirements[3].gameObject.SetActive(false);
            requirements[4].gameObject.SetActive(false);
            requirements[5].gameObject.SetActive(false);
            requirements[6].gameObject.SetActive(false);
            requirements[7].gameObject.SetActive(false);
            requirements[8].gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Shows the notice for the highest step whose stage test passes but whose battery test fails,
    /// and hides every lower notice. The battery goals rise with each step, so once one step fails
    /// on batteries every later step with a passed stage test fails too, and each later block
    /// overrides the earlier one's choice. Example: stageReached 22 with 1 battery passes blocks
    /// one to four, so only requirements[3] remains shown after the fourth.
    /// </summary>
    public void Requirement()
    {
        // Each battery test here is the exact complement of the one in UnlockButtons for the same
        // step, so for a given step only one of the two methods acts.
        if(stageReached > 5 && batteryGQtd < 2)
        {
            requirements[0].gameObject.SetActive(true);
        }

        if (stageReached > 10 && batteryGQtd < 5)
        {
            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(true);
        }

        if (stageReached > 15 && batteryGQtd < 10)
        {
            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(true);
        }

        if (stageReached > 20 && batteryGQtd < 15)
        {
            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);
            requirements[3].gameObject.SetActive(true);
        }

        if (stageReached > 25 && batteryGQtd < 20)
        {
            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);
            requirements[3].gameObject.SetActive(false);
            requirements[4].gameObject.SetActive(true);
        }

        if (stageReached > 30 && batteryGQtd < 25)
        {
            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);
            requirements[3].gameObject.SetActive(false);
            requirements[4].gameObject.SetActive(false);
            requirements[5].gameObject.SetActive(true);
        }

        if (stageReached > 35 && batteryGQtd < 30)
        {
            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);
            requirements[3].gameObject.SetActive(false);
            requirements[4].gameObject.SetActive(false);
            requirements[5].gameObject.SetActive(false);
            requirements[6].gameObject.SetActive(true);
        }

        if (stageReached > 40 && batteryGQtd < 35)
        {
            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);
            requirements[3].gameObject.SetActive(false);
            requirements[4].gameObject.SetActive(false);
            requirements[5].gameObject.SetActive(false);
            requirements[6].gameObject.SetActive(false);
            requirements[7].gameObject.SetActive(true);
        }

        if (stageReached > 45 && batteryGQtd < 40)
        {
            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);
            requirements[3].gameObject.SetActive(false);
            requirements[4].gameObject.SetActive(false);
            requirements[5].gameObject.SetActive(false);
            requirements[6].gameObject.SetActive(false);
            requirements[7].gameObject.SetActive(false);
            requirements[8].gameObject.SetActive(true);
        }

        // As in UnlockButtons, this check ignores batteries. It runs last, so above stage 50
        // requirements 0 to 8 end hidden whatever the earlier blocks set.
        if (stageReached > 50)
        {
            requirements[0].gameObject.SetActive(false);
            requirements[1].gameObject.SetActive(false);
            requirements[2].gameObject.SetActive(false);
            requirements[3].gameObject.SetActive(false);
            requirements[4].gameObject.SetActive(false);
            requirements[5].gameObject.SetActive(false);
            requirements[6].gameObject.SetActive(false);
            requirements[7].gameObject.SetActive(false);
            requirements[8].gameObject.SetActive(false);

        }

    }

    /// <summary>
    /// Calls CallArea for each step whose test passes, in rising order. Every call overwrites
    /// desiredMenuPosition, so the menu heads to the world of the last passing step, and
    /// stageSelect is reset once per passing step. No branch skips the battery test, so at
    /// stageReached 60 with 0 batteries no call is made and desiredMenuPosition keeps its value.
    /// </summary>
    public void CallNextWorld()
    {
        
        // The tests match those in UnlockButtons. At stageReached 11 with 5 batteries, world 3
        // wins over world 2.
        if((stageReached > 5) && batteryGQtd > 1)
        {
            // Because batteryGQtd is an int, > 1 passes the same counts as >= 2; each later test
            // is likewise one below its threshold in UnlockButtons.
            CallArea2();
        }

        if ((stageReached > 10) && batteryGQtd > 4)
        {
            CallArea3();
        }

        if ((stageReached > 15) && batteryGQtd > 9)
        {
            CallArea4();
        }

        if ((stageReached > 20) && batteryGQtd > 14)
        {
            CallArea5();
        }

        if ((stageReached > 25) && batteryGQtd > 19)
        {
            CallArea6();
        }

        if ((stageReached > 30) && batteryGQtd > 24)
        {
            CallArea7();
        }

        if ((stageReached > 35) && batteryGQtd > 29)
        {
            CallArea8();
        }

        if ((stageReached > 40) && batteryGQtd > 34)
        {
            CallArea9();
        }

        if ((stageReached > 45) && batteryGQtd > 39)
        {
            // Reached only with stageReached 46 or more and at least 40 batteries; this is the
            // deepest world the method can select, index 9 at x -3150.
            CallArea10();
        }
    }
}
