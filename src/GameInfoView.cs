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

    public Color ImgTimeBgColor { set { ((Graphic)ImgDict["imgTimeBg"]).color = value; } }
    public float Time { set { ((Text)TextDict["txtTime"]).text = value.ToString(); } }
    public float Distance { set { ((Text)TextDict["txtDis"]).text = Math.Round(value, 2).ToString(); } }
    public int Score { set { ((Text)TextDict["txtScore"]).text = value.ToString(); TextDict["txtPassScore"].gameObject.SetActive(false); TextDict["txtPassScore"].gameObject.SetActive(true); } }
    public float CurrentSpeed { set { ((Text)TextDict["txtCurrentSpeed"]).text = ((int)value).ToString(); } }
    public int Gear { set { ((Text)TextDict["txtCurrentGear"]).text = (value + 1).ToString(); } }
    public float HighSpeedOnce { set { ((Text)TextDict["txtHighSpeed"]).text = Math.Round((double)value, 1).ToString(); } }

    public void ShowOrHideHighSpeed(bool b)
    {
        if (b)
        {
            if (!ImgDict["imgHighSpeed"].gameObject.activeSelf)
                ImgDict["imgHighSpeed"].gameObject.SetActive(true);
        }
        else
        {
            if (ImgDict["imgHighSpeed"].gameObject.activeSelf)
                ImgDict["imgHighSpeed"].gameObject.SetActive(false);
        }
    }

    public void ShowTimeOrDisantce(bool b)
    {
        ImgDict["imgTime"].gameObject.SetActive(b);
    }
}
