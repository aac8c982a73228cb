/*
 * Drives the car selection screen: it shows the player's current car and lets them browse, buy,
 * recolour and upgrade cars. It also handles buttons for rating, sharing, leaderboards, settings,
 * a ticket-funded bonus game and a daily sign-in reward. Button presses arrive through Execute as
 * a ViewEvent plus an optional payload. Each case calls a helper that reads or changes the shared
 * CarManager and PlayerManager singletons, refreshes the CarsView through ViewComponent and
 * reports the outcome with a TipView message. ShowCar must run before any colour change, because
 * it caches the PlayShare component whose body material the colour calls write to.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CarsViewPresenter : ViewPresenterMono<CarsViewPresenter, CarsView>
{
    /// <summary>
    /// Cached from the car object that ShowCar last displayed; ChangeColor and ShowCarColor write
    /// to its body material, so both depend on a car having been shown first.
    /// </summary>
    PlayShare playShare;
    public int carid = 0;

    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr.Instance.GameState = GameState.CARSSELECT;
        // Showing the current car here also sets playShare, which the colour events handled later
        // in Execute rely on.
        ShowCurrCar();
        UpdateCoin();
        UpdateTickets();
        // Background music starts only when SoundManager exists and its music source is silent, so
        // reopening this screen does not restart a track that is already playing.
        if (SoundManager.Instance != null)
        {
            if (!SoundManager.Instance.musicAudioCSource.isPlaying)
            {
                SoundManager.Instance.PlayBGM("music_muscle");
            }
        }
        GameMgr.Instance.menuBack = true;
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        // The payload o is read only by ChangeColor (a boxed Color), Upgrade (a boxed int index)
        // and Sign (a boxed int day); other events ignore it, and a payload of another type makes
        // those casts throw InvalidCastException.
        switch (ve)
        {
            case ViewEvent.Back:
                HidePanel();
                ViewPresenterMono<MenuViewPresenter, MenuView>.Instance.ShowPanel();
                break;
            case ViewEvent.Next:
                ViewPresenterMono<MapViewPresenter, MapView>.Instance.ShowPanel();
                ViewPresenterMono<MapViewPresenter, MapView>.Instance.ShowScene();
                ViewPresenterMono<PopularizeViewPresenter, PopularizeView>.Instance.ShowPanel();
                break;
            case ViewEvent.PreCar:
                ShowPreCar();
                break;
            case ViewEvent.NextCar:
                ShowNextCar();
                break;
            case ViewEvent.BuyCar:
                BuyCar();
                break;
            case ViewEvent.FreeCoins:
                GameManager.GetFreeCoint();
                break;
            case ViewEvent.ColorRest:
                ShowCarColor();
                break;
            case ViewEvent.ShowColor:
                ShowColorPanel();
                break;
            case ViewEvent.ChangeColor:
                // Previews the colour on the shown car and records it as currentColor without
                // saving it; only ApplyColor makes it the car's own colour, while ColorRest or
                // browsing to another car puts the saved colour back.
                Color tmpColor = (Color)o;
                playShare.bodyMaterial.SetColor("_DiffuseColor", tmpColor);
                CarManager.Instance.currentColor = tmpColor;
                break;
            case ViewEvent.ApplyColor:
                ApplyColor();
                break;
            case ViewEvent.Upgrade:
                Upgrade((int)o);
                break;
            case ViewEvent.Bonus:
                BonusStart();
                break;
            case ViewEvent.Rate:           
                GameManager.RateGame();
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                break;
            case ViewEvent.Rank:
                // Picks the highest of the three scores for the leaderboard; for example Score0
                // 120, Score1 340 and Score2 90 send 340.
                int ranks = PlayerManager.Instance.player.Score0;
                if (PlayerManager.Instance.player.Score1 > ranks)
                {
                    ranks = PlayerManager.Instance.player.Score1;
                }
                if (PlayerManager.Instance.player.Score2 > ranks)
                {
                    ranks = PlayerManager.Instance.player.Score2;
                }
                GameManager.ShowLeaderboardsRequested(ranks, 1);
                break;
            case ViewEvent.Level:
                // Same highest-of-three rule as Rank, here passed to the achievements request.
                int level = PlayerManager.Instance.player.Score0;
                if (PlayerManager.Instance.player.Score1 > level)
                {
                    level = PlayerManager.Instance.player.Score1;
                }
                if (PlayerManager.Instance.player.Score2 > level)
                {
                    level = PlayerManager.Instance.player.Score2;
                }
                GameManager.ShowAchievementsRequested(level);
                break;
            case ViewEvent.Set:
                ViewPresenterMono<SetViewPresenter, SetView>.Instance.ShowSetting();
                break;
            case ViewEvent.Game3:
                GameManager.OpenDownload("com.moto.traffic.race.bush");
                break;
            case ViewEvent.Sign:
                GetSignAward((int)o);
                break;
        }
        // The click sound plays after every event, including values with no matching case.
        SoundManager.Instance.PlayAudio("click");
    }


    /// <summary>
    /// 显示当前的车
    /// </summary>
    public void ShowCurrCar()
    {
        ShowCar(CarManager.Instance.currentCar.id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }


    /// <summary>
    /// 显示下一台车
    /// </summary>
    private void ShowNextCar()
    {

        // C# evaluates arguments left to right, so currentCar is read only after GetNextCar has
        // run, and the info shown reflects whatever currentCar is once the next car has been
        // fetched.
        ShowCar(CarManager.Instance.GetNextCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }
    /// <summary>
    /// 显示上一台车
    /// </summary>
    private void ShowPreCar()
    {
        // As in ShowNextCar, currentCar is read after GetPreCar has run.
        ShowCar(CarManager.Instance.GetPreCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }
    /// <summary>
    /// 显示车
    /// </summary>
    /// <param name="id">编号</param>
    /// <param name="carInfo">车信息</param>
    private void ShowCar(int id, Car carInfo)
    {
        ViewComponent.ShowCar(id);
        // The displayed car object must carry a PlayShare component, because ShowCarColor on the
        // next line dereferences playShare straight away.
        playShare = ViewComponent.CurrCarObj.GetComponent<PlayShare>();
        ShowCarColor();
        ViewComponent.UpdateInfo(carInfo);
    }
    /// <summary>
    /// 显示车颜色
    /// </summary>
    public void ShowCarColor()
    {
        // Writes the car's saved colour into the shader property _DiffuseColor and drops any
        // unapplied preview by resetting currentColor; ColorRest uses this to undo a preview.
        playShare.bodyMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.color);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }
    /// <summary>
    /// 更新金币
    /// </summary>
    public void UpdateCoin()
    {
        ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
    }
    /// <summary>
    /// 更新门票
    /// </summary>
    public void UpdateTickets()
    {
        ViewComponent.UpdatePlayerTickets(PlayerManager.Instance.player.Tickets);
    }
    /// <summary>
    /// 更新当前车的解锁状态
    /// </summary>
    private void UpdateCurrLock()
    {
        ViewComponent.Lock = CarManager.Instance.currentCar.Locked;
    }
    /// <summary>
    /// 购买车
    /// </summary>
    private void BuyCar()
    {
        // Buying needs coins at least equal to the price; for example 3000 coins buy a 3000-coin
        // car and leave 0, while 2999 coins only show the tip and change nothing.
        if (PlayerManager.Instance.player.Coins < CarManager.Instance.currentCar.price)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
            return;
        }
        CarManager.Instance.currentCar.Locked = false;
        UpdateCurrLock();
        PlayerManager.Instance.player.Coins -= CarManager.Instance.currentCar.price;
        UpdateCoin();
        ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Unlock Success");
    }
    /// <summary>
    /// 显示改色面板
    /// </summary>
    private void ShowColorPanel()
    {
        // Recolouring is offered only for unlocked cars; a locked car gets the Locked tip instead
        // of the colour panel.
        if (CarManager.Instance.currentCar.Locked)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        }
        ViewComponent.OnBtnShowColor();
    }
    /// <summary>
    /// 升级车
    /// </summary>
    /// <param name="i"></param>
    private void Upgrade(int i)
    {
        // Index 0 to 3 selects speed, brake, fuel or acceleration; any other value is ignored
        // without a tip.
        switch (i)
        {
            case 0:
                UpSpeed();
                break;
            case 1:
                UpBrake();
                break;
            case 2:
                UpFuel();
                break;
            case 3:
                UpAcc();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Checks run in a fixed order: a locked car is refused first, then a level of exactly 3 is
    /// treated as the cap, and only then are coins requested.
    /// </summary>
    void UpSpeed()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.SpeedLevel == 3)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Highest Level");
            return;
        }
        // The cost is the table entry for the current level, read before the increment; for
        // example SpeedLevel 1 charges GameData.maxspeed[1] and then becomes 2. When GetCoins
        // returns false the level stays unchanged.
        if (PlayerManager.Instance.GetCoins(GameData.maxspeed[CarManager.Instance.currentCar.SpeedLevel]))
        {
            CarManager.Instance.currentCar.SpeedLevel++;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Upgrade Success");

        }
        else
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    /// <summary>
    /// Same checks and order as UpSpeed, using BrakeLevel and the GameData.brake price table.
    /// </summary>
    void UpBrake()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.BrakeLevel == 3)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Highest Level");
            return;
        }
        if (PlayerManager.Instance.GetCoins(GameData.brake[CarManager.Instance.currentCar.BrakeLevel]))
        {
            CarManager.Instance.currentCar.BrakeLevel++;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Upgrade Success");

        }
        else
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    /// <summary>
    /// Same checks and order as UpSpeed, using FuelLevel and the GameData.fuel price table.
    /// </summary>
    void UpFuel()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.FuelLevel == 3)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Highest Level");
            return;
        }
        if (PlayerManager.Instance.GetCoins(GameData.fuel[CarManager.Instance.currentCar.FuelLevel]))
        {
            CarManager.Instance.currentCar.FuelLevel++;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Upgrade Success");

        }
        else
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    /// <summary>
    /// Same checks and order as UpSpeed, using AccLevel and the GameData.acc price table.
    /// </summary>
    void UpAcc()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.AccLevel == 3)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Highest Level");
            return;
        }
        if (PlayerManager.Instance.GetCoins(GameData.acc[CarManager.Instance.currentCar.AccLevel]))
        {
            CarManager.Instance.currentCar.AccLevel++;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Upgrade Success");

        }
        else
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }

    /// <summary>
    /// 应用车的颜色
    /// </summary>
    public void ApplyColor()
    {
        // Applying a colour costs a fixed 500 coins, charged through GetCoins; when that returns
        // false the preview stays on the car but is not saved.
        if (PlayerManager.Instance.GetCoins(500))
        {
            // The colour is persisted with PreviewLabs.PlayerPrefs under the car's name as key. It
            // is then also set on the in-memory car, so ShowCarColor and later browsing show it.
            PreviewLabs.PlayerPrefs.SetColor(CarManager.Instance.currentCar.name, CarManager.Instance.currentColor);
            UpdateCoin();
            CarManager.Instance.currentCar.color = CarManager.Instance.currentColor;
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Success");
            // OnBtnShowColor is the same call ShowColorPanel uses to open the panel; here it
            // follows a successful apply.
            ViewComponent.OnBtnShowColor();
        }
        else
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    /// <summary>
    /// 启动抽奖
    /// </summary>
    public void BonusStart()
    {
        // The bonus game starts only when its component reports IsOK and GetTickets(1) returns
        // true; the ticket request comes second, so no ticket is requested while the bonus is not
        // ready.
        if (ViewComponent.bonus.IsOK)
        {
            if (PlayerManager.Instance.GetTickets(1))
            {
                ViewComponent.bonus.StartBonusGame();
                UpdateTickets();
            }
        }
    }
    /// <summary>
    /// 退出抽奖
    /// </summary>
    public void BonusBack()
    {
        if (PlayerManager.Instance.GetTickets(1))
        {
            if (ViewComponent.bonus.IsOK)
            {
            }
        }
    }

    /// <summary>
    /// 更新时间
    /// </summary>
    public void UpdateSignTime()
    {
        // Stores the local clock reading field by field; CheckTime and ShowSign later rebuild the
        // last sign-in moment from these six fields.
        DateTime time = DateTime.Now;
        PlayerManager.Instance.player.Year = time.Year;
        PlayerManager.Instance.player.Month = time.Month;
        PlayerManager.Instance.player.Day = time.Day;
        PlayerManager.Instance.player.Hour = time.Hour;
        PlayerManager.Instance.player.Minute = time.Minute;
        PlayerManager.Instance.player.Second = time.Second;
    }

    /// <summary>
    /// 获取签到奖励
    /// </summary>
    /// <param name="day">天数</param>
    public void GetSignAward(int day)
    {
        // SignDay is incremented before the reward is chosen, but the reward itself depends only
        // on the day argument, not on SignDay.
        PlayerManager.Instance.player.SignDay++;
        UpdateSignTime();
        // CheckTime runs after UpdateSignTime, so it compares the clock with the moment just
        // saved.
        ViewComponent.ShowSign(PlayerManager.Instance.player.SignDay, CheckTime(), DateTime.Now);
        // Rewards by day: 0 gives 1 ticket; 1 gives 1 ticket and 2000 coins; 2 gives 1 ticket and
        // 5000; 3 gives 2 tickets and 7000; 4, 5 and 6 give 2000, 5000 and 10000 coins. Any other
        // value gives nothing, though SignDay and the saved time still change.
        if (day == 0)
        {
            PlayerManager.Instance.AddTickets(1);
        }
        else if (day == 1)
        {
            PlayerManager.Instance.AddTickets(1);
            PlayerManager.Instance.AddCoins(2000);
            ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
        }
        else if (day == 2)
        {
            PlayerManager.Instance.AddTickets(1);
            PlayerManager.Instance.AddCoins(5000);
            ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
        }
        else if (day == 3)
        {
            PlayerManager.Instance.AddTickets(2);
            PlayerManager.Instance.AddCoins(7000);
            ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
        }
        else if (day == 4)
        {
            PlayerManager.Instance.AddCoins(2000);
            ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
        }
        else if (day == 5)
        {
            PlayerManager.Instance.AddCoins(5000);
            ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
        }
        else if (day == 6)
        {
            PlayerManager.Instance.AddCoins(10000);
            ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
        }
    }
    /// <summary>
    /// 显示签到
    /// </summary>
    public void ShowSign()
    {
        GameMgr.Instance.isShowSign = true;

        // The stored fields must form a valid date and time, otherwise the DateTime constructor
        // throws ArgumentOutOfRangeException.
        DateTime lasttime = new System.DateTime(PlayerManager.Instance.player.Year, PlayerManager.Instance.player.Month,
            PlayerManager.Instance.player.Day, PlayerManager.Instance.player.Hour,
            PlayerManager.Instance.player.Minute, PlayerManager.Instance.player.Second);
        ViewComponent.ShowSign(PlayerManager.Instance.player.SignDay, CheckTime(), lasttime);
        // The countdown coroutine from the view runs on this presenter's MonoBehaviour, so it
        // stops if this object is deactivated or destroyed.
        StartCoroutine(ViewComponent.UpdateSignTime());
    }
    /// <summary>
    /// 检查是否可以继续签到
    /// </summary>
    /// <returns></returns>
    public bool CheckTime()
    {
        DateTime time = DateTime.Now;
        // A later year or a later month allows signing in at once; the hour check below applies
        // only when the day of month has advanced.
        if (time.Year > PlayerManager.Instance.player.Year)
        {
            return true;
        }
        else
        {
            if (time.Month > PlayerManager.Instance.player.Month)
            {
                return true;
            }
            else
            {
                if (time.Day > PlayerManager.Instance.player.Day)
                {
                    // Elapsed hours come from the day and hour differences; for example a last
                    // sign-in on day 5 at 20:30:15 and now day 6 at 20:31:00 gives 1*24 + 0 = 24,
                    // so the minutes decide and 31 > 30 returns true, while day 6 at 19:00 gives
                    // 23 and returns false.
                    int totalHours = (time.Day - PlayerManager.Instance.player.Day) * 24 + time.Hour - PlayerManager.Instance.player.Hour;
                    if (totalHours > 24)
                    {
                        return true;
                    }
                    else if (totalHours == 24)
                    {
                        if (time.Minute > PlayerManager.Instance.player.Minute)
                        {
                            return true;
                        }
                        else if (time.Minute == PlayerManager.Instance.player.Minute)
                        {
                            if (time.Second > PlayerManager.Instance.player.Second)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        // Every other path, including a sign-in earlier the same day, returns false.
        return false;
    }
}
