/*
 * Per-button state for one mission on the map. It labels the button with its number, or with the
 * matching entry's ButtonName for additional missions. It picks a highlight, enabled or disabled
 * look by comparing its number with a given available number, and it shows stars.
 */
using UnityEngine;

public class MissionController : MonoBehaviour {
    public dfLabel NumberLabel;
    public string Star_on;
    public string Star_off;
    public string HiLightButton;
    public string enableButton;
    public int MissionNumber;
    public dfSprite[] Stars;
    public dfButton button;
    public bool isAdditional;

    public int aviableMissionNumber = 1;
    // Use this for initialization
    void Awake()
    {
        SetMissionName();
    }
    void SetMissionName()
    {
        button = gameObject.GetComponent<dfButton>();
        if (!isAdditional)
        {
            NumberLabel.Text = "" + MissionNumber;
        }
        else if (isAdditional && MissionNumber <= MainController.Instance.AdditionalMissionInfos.Count)
        {
            NumberLabel.Text = "" + MainController.Instance.AdditionalMissionInfos[MissionNumber-1].ButtonName;
            
        }
    }
    void OnLevelWasLoaded()
    {
        SetMissionName();
    }
    public void SetAviableNumber(int number)
    {
        aviableMissionNumber = number;
        // Example: with 3 available, mission 3 is highlighted, missions 1 and 2 are enabled, and
        // mission 4 and above are disabled.
        if (MissionNumber == aviableMissionNumber)
        {
            button.BackgroundSprite =  HiLightButton;
        }
        else if (MissionNumber < aviableMissionNumber)
        {
            button.BackgroundSprite = enableButton;    
        }
        else
        {
            button.Disable();
        }
       
    }
    public void SetStars(int stars)
    {

        for (int i = 0; i < Stars.Length; i++)
        {
            // Zero or negative stars hide every sprite. Otherwise the first stars sprites are on
            // and the rest are off, so 2 of 3 gives on, on, off.
            if (stars > 0)
            {
                Stars[i].IsVisible = true;
                if (i < stars)
                {
                    Stars[i].SpriteName = Star_on;
                    
                }
                else
                {
                    Stars[i].SpriteName = Star_off;
                }
            }
            else
            {
                Stars[i].IsVisible = false;
            }
        }
    }
}
