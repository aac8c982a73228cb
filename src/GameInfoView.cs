/*
 * Shows gameplay values by writing into named image and text elements held in the ImgDict and
 * TextDict lookups. Awake adds a GameInfoViewPresenter to the same object. The setters are
 * write-only, and each one formats its value before display.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameInfoView : ViewMono
{
    protected override void Awake()
    {
        base.Awake();
        this.gameObject.AddComponent<GameInfoViewPresenter>();
    }

    public Color ImgTimeBgColor { set { ImgDict["imgTimeBg"].color = value; } }
    public float Time { set { TextDict["txtTime"].text = value.ToString(); } }
    /// <summary>
    /// Rounds to two decimals, so 3.14159 shows as "3.14".
    /// </summary>
    public float Distance { set { TextDict["txtDis"].text = Math.Round(value, 2).ToString(); } }
    /// <summary>
    /// Turning txtPassScore off and then on fires its disable and enable callbacks again each time
    /// the score is set.
    /// </summary>
    public int Score { set { TextDict["txtScore"].text = value.ToString(); TextDict["txtPassScore"].gameObject.SetActive(false); TextDict["txtPassScore"].gameObject.SetActive(true); } }
    /// <summary>
    /// The cast truncates, so 87.9 shows as "87".
    /// </summary>
    public float CurrentSpeed { set { TextDict["txtCurrentSpeed"].text = ((int)value).ToString(); } }
    /// <summary>
    /// Gear is zero-based here, so gear 0 displays as "1".
    /// </summary>
    public int Gear { set { TextDict["txtCurrentGear"].text = (value + 1).ToString(); } }
    public float HighSpeedOnce { set { TextDict["txtHighSpeed"].text = Math.Round(value, 1).ToString(); } }

    public void ShowOrHideHighSpeed(bool b)
    {
        if (b)
        {
            // Checking activeSelf first skips SetActive calls that would change nothing.
            if (!ImgDict["imgHighSpeed"].gameObject.activeSelf)
                ImgDict["imgHighSpeed"].gameObject.SetActive(true);
        }
        else
        {
            if (ImgDict["imgHighSpeed"].gameObject.activeSelf)
                ImgDict["imgHighSpeed"].gameObject.SetActive(false);
        }
    }

    public void ShowTimeOrDistance(bool b)
    {
        ImgDict["imgTime"].gameObject.SetActive(b);
    }
}
