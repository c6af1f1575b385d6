/*
 * Drives the mission-select map. It marks each main mission button against MainController's
 * available level, sets stars on main and additional buttons, and points an arrow at the latest
 * reached mission. It also fills the detail panel with the number, description, reward, image,
 * best scores and timer of the selected mission. All buttons, including play, share one click
 * handler that finds the clicked control by reference. Selecting a mission writes its level name
 * and an additional flag into MainController, and play passes the selected index on before opening
 * the gun shop.
 */
using UnityEngine;

public class MissionCollector : MonoBehaviour
{
    public static MissionCollector Instance;
    public dfButton[] MissionButtons;
    public dfButton[] AditionalMissionButtons;
    public TriggedOn WindowsTrigger;
    public int aviableMissionNumber;
    /// <summary>
    /// Indexes either MissionInfos or AdditionalMissionInfos, depending on which details method ran
    /// last.
    /// </summary>
    public int currentIndexLvl;


    public dfButton PlayMissionButton;
    public dfLabel LevelNumber;
    public dfLabel LevelDiscription;
    public dfLabel LevelReward;

    public dfSprite Arrow;
    public dfSprite Hilighted;
    public dfTextureSprite MissiomImage;

    public dfLabel BestKills;
    public dfLabel BestHeadshots;
    public dfLabel TimeDiscription;

    void Awake()
    {
        // SetMissionStates runs here and again in Start, so MainController.Instance must already
        // exist when this object wakes.
        Instance = this;
        SetMissionStates();
    }

    void SetCurrentMissionInfo()
    {    
        MissionBase Mission = MainController.Instance.MissionInfos[currentIndexLvl];
        LevelNumber.Text = ""+ (Mission.IndexLevel+1);
        LevelDiscription.Text = "" + Mission.Discription;
        LevelReward.Text = "$" + Mission.LevelReward;
        MissiomImage.Texture = Mission.MissionImage;
        MainController.Instance.LevelName = Mission.LevelName;
        BestKills.Text = "" + Mission.bestKills;
        BestHeadshots.Text = "" + Mission.bestHeadShots;
        MainController.Instance.additional = false;
        if (Mission.CurrentTimer == MissionBase.HasTimer.Timer)
        {
            TimeDiscription.Text = "-In " + Mission.timerCountdown + " seconds";
        }
        else
        {
            TimeDiscription.Text = "";
        }
    }
    void SetCurrentaAditionalMissionInfo()
    {
        MissionBase Mission = MainController.Instance.AdditionalMissionInfos[currentIndexLvl];
        LevelNumber.Text = "" +Mission.ButtonName;
        LevelDiscription.Text = "" + Mission.Discription;
        LevelReward.Text = "$" + Mission.LevelReward;
        MissiomImage.Texture = Mission.MissionImage;
        MainController.Instance.LevelName = Mission.LevelName;
        BestKills.Text = "" + Mission.bestKills;
        BestHeadshots.Text = "" + Mission.bestHeadShots;
        MainController.Instance.additional = true;
        if (Mission.CurrentTimer == MissionBase.HasTimer.Timer)
        {
            TimeDiscription.Text = "-In " + Mission.timerCountdown + " seconds";
        }
        else
        {
            TimeDiscription.Text = "";
        }
    }

    void Start()
    {
        for (int i = 0; i < MissionButtons.Length; i++)
        {
            dfButton Button = MissionButtons[i];
            Button.Click += HandleClick;
        }
        for (int i = 0; i < AditionalMissionButtons.Length; i++)
        {
            dfButton Button = AditionalMissionButtons[i];
            Button.Click += HandleClick;
        }
        // The play button shares the handler, and HandleClick tells it apart by reference.
        PlayMissionButton.Click += HandleClick;
        SetMissionStates();
    }

    public void SetMissionStates()
    {
        aviableMissionNumber = MainController.Instance.AviableLevel;
        for (int i = 0; i < MissionButtons.Length; i++)
        {
            MissionButtons[i].GetComponent<MissionController>().SetAviableNumber(aviableMissionNumber);
            // Example: AviableLevel 3 reparents the arrow under the third button, at index 2.
            if (aviableMissionNumber == (i + 1))
            {
                Arrow.gameObject.transform.parent = MissionButtons[i].gameObject.transform;
               
            }
            // Stars are read by button index, so MissionInfos needs at least as many entries as
            // MissionButtons.
            MissionButtons[i].GetComponent<MissionController>().SetStars(MainController.Instance.MissionInfos[i].LevelStar);
        }
        for (int i = 0; i < AditionalMissionButtons.Length; i++)
        {
            AditionalMissionButtons[i].GetComponent<MissionController>().SetStars(MainController.Instance.AdditionalMissionInfos[i].LevelStar);
        }
        int curIndex;
        // Zero available missions selects index 1, not 0. Otherwise the latest reached mission is
        // selected, so 4 gives index 3.
        if (aviableMissionNumber > 0)
        {
            curIndex = aviableMissionNumber - 1;
        }
        else
        {
            curIndex = 1;
        }
        currentIndexLvl = curIndex;
        SetCurrentMissionInfo();

        // The highlight moves only when the index fits the button array, but the details panel is
        // filled either way.
        if (curIndex < MissionButtons.Length)
        {
            Hilighted.gameObject.transform.parent = MissionButtons[curIndex].gameObject.transform;
            Hilighted.gameObject.transform.position = MissionButtons[curIndex].gameObject.transform.position;
        }
    }

    void HandleClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        for (int i = 0; i < MissionButtons.Length; i++)
        {
            if (MissionButtons[i] == control)
            {
                GUISoundManager.Instance.PlayDoClick("Click");
                currentIndexLvl = i;
                SetCurrentMissionInfo();
                WindowsTrigger.TriggedTween();
                // Passing currentIndexLvl + 1 gives the highlight sprite to a button whose
                // MissionNumber is i + 1.
                MissionButtons[i].GetComponent<MissionController>().SetAviableNumber(currentIndexLvl + 1);

                Hilighted.gameObject.transform.parent = MissionButtons[i].gameObject.transform;
                Hilighted.gameObject.transform.position = MissionButtons[i].gameObject.transform.position;
            }
            else
            {
                // Every unclicked button gets its enabled sprite back, whatever look it had
                // before.
                MissionButtons[i].GetComponent<dfButton>().BackgroundSprite = MissionButtons[i].GetComponent<MissionController>().enableButton;
            }
        }
        for (int i = 0; i < AditionalMissionButtons.Length; i++)
        {
            if (AditionalMissionButtons[i] == control)
            {
                GUISoundManager.Instance.PlayDoClick("Click");
                // currentIndexLvl now indexes AdditionalMissionInfos, and the details method sets
                // MainController's additional flag to true to match.
                currentIndexLvl = i;
                SetCurrentaAditionalMissionInfo();
                WindowsTrigger.TriggedTween();
                AditionalMissionButtons[i].GetComponent<MissionController>().SetAviableNumber(currentIndexLvl + 1);

                Hilighted.gameObject.transform.parent = AditionalMissionButtons[i].gameObject.transform;
                Hilighted.gameObject.transform.position = AditionalMissionButtons[i].gameObject.transform.position;
            }
            else
            {
                AditionalMissionButtons[i].GetComponent<dfButton>().BackgroundSprite = AditionalMissionButtons[i].GetComponent<MissionController>().enableButton;
            }
        }
        // Play passes the zero-based selected index to SetNextlevel, not a mission number.
        if (PlayMissionButton == control)
        {
            GUISoundManager.Instance.PlayDoClick("Click");
            MainController.Instance.SetNextlevel(currentIndexLvl);
            MainGuiController.Instance.LoadGunShopLevelBtn();
            MainGuiController.Instance.SetStoreFromMap();
        }
    }
}
