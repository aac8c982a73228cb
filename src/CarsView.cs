/*
 * Drives the garage screen. Button clicks are turned into view events, and Buy, Color, Upgrade and
 * Sign buttons carry the color or digit they need. The presenter calls back into ShowCar,
 * UpdateInfo, the coin and ticket setters and the sign panel to redraw. The view shares the Bonus
 * lottery component it adds to itself. ShowSign stores the last sign time that the UpdateSignTime
 * coroutine counts down from.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CarsView : ViewMono
{
    public GameObject CurrCarObj;
    public Bonus bonus;
    DateTime last;

    protected override void Awake()
    {
        base.Awake();
        bonus = gameObject.AddComponent<Bonus>();
        gameObject.AddComponent<CarsViewPresenter>();
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn)) return true;
        // n drops the three-letter prefix, and i is its last character read as a digit. For
        // example, btnUpgrade2 gives "Upgrade2" and 2. i is only sent by the Upgrade and Sign
        // branches.
        string n = btn.name.Substring(3);
        int i = n[n.Length - 1] - '0';
        // A name that parses as a ViewEvent member is sent as that event before any of the
        // branches below are tried.
        if (Enum.TryParse(n, out ViewEvent ve))
        {
            OnSendMessage(ve);
        }
        else if (n == "Buy")
        {
            OnSendMessage(ViewEvent.BuyCar);
        }
        else if (n == "CloseSign")
        {
            SetImageState("imgSign", false);
        }
        else if (n.StartsWith("Color"))
        {
            // The payload is the button's own Image color, so the color a button sends is whatever
            // its Image is tinted.
            OnSendMessage(ViewEvent.ChangeColor, btn.GetComponent<Image>().color);
        }
        else if (n.StartsWith("Upgrade"))
        {
            OnSendMessage(ViewEvent.Upgrade, i);
        }
        else if (n.StartsWith("Sign"))
        {
            OnSendMessage(ViewEvent.Sign, i);
        }
        return false;
    }

    /// <summary>
    /// Replaces the car shown with the player car of that id, at the view's own spot.
    /// </summary>
    public void ShowCar(int id)
    {
        if (CurrCarObj != null)
        {
            Destroy(CurrCarObj);
        }
        // The id indexes GameContext's prefabs array, so car ids must match prefab positions. The
        // new car is placed at the panel's position and rotation. Any previously shown car is
        // destroyed first, so only one is on screen.
        CurrCarObj = Instantiate(GameContext.gameContext.prefabs[id], ViewObject.transform.position, ViewObject.transform.rotation);
    }

    public void UpdateInfo(Car car)
    {
        TextDict["txtName"].text = car.name;
        TextDict["txtPrice"].text = car.price.ToString();
        TextDict["txtSpeedLevel"].text = car.SpeedLevel.ToString();
        TextDict["txtBrakeLevel"].text = car.BrakeLevel.ToString();
        TextDict["txtFuelLevel"].text = car.FuelLevel.ToString();
        TextDict["txtAccLevel"].text = car.AccLevel.ToString();
        Lock = car.Locked;
    }

    /// <summary>
    /// A locked car shows the lock image and the buy button; an unlocked one hides both.
    /// </summary>
    public bool Lock { set { SetImageState("imgLock", value); SetButtonActive("btnBuy", value); } }

    public void UpdatePlayerCoin(int coins)
    {
        TextDict["txtCoins"].text = coins.ToString();
    }

    public void UpdatePlayerTickets(int tickets)
    {
        TextDict["txtTickets"].text = tickets.ToString();
    }

    public void OnBtnShowColor()
    {
        SetImageState("imgColorPanel", !ImgDict["imgColorPanel"].gameObject.activeSelf);
    }

    /// <summary>
    /// Opens the sign panel; only btnSign{signDay} answers, and only when canSign.
    /// </summary>
    public void ShowSign(int signDay, bool canSign, DateTime last)
    {
        this.last = last;
        SetImageState("imgSign", true);
        for (int i = 0; i < 7; i++)
        {
            // Only one day can be taken. With signDay 3 and canSign true, only btnSign3 is
            // interactable; with canSign false, all seven are disabled.
            SetButtonInteractable("btnSign" + i, canSign && i == signDay);
        }
    }

    /// <summary>
    /// Refreshes once a second and ends by itself once imgSign is hidden, for example by
    /// btnCloseSign. The shown time is how long until 24 h after the last sign, clamped at zero.
    /// For example, a last sign at 10:00 yesterday and now 09:30 shows 00:30:00.
    /// </summary>
    public IEnumerator UpdateSignTime()
    {
        while (ImgDict["imgSign"].gameObject.activeSelf)
        {
            TimeSpan left = last.AddDays(1) - DateTime.Now;
            TextDict["txtSignTime"].text = (left > TimeSpan.Zero ? left : TimeSpan.Zero).ToString(@"hh\:mm\:ss");
            yield return new WaitForSeconds(1);
        }
    }
}
