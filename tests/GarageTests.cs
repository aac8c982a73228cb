using UnityEngine;
using Xunit;
using static Play;

public class GarageTests
{
    [Fact]
    public void StartOpensTheCarsScreenWithMusicAndTheSignInOnce()
    {
        string s = Run("click btnStart");
        Assert.Contains("[CarsView] txtName=Falcon txtPrice=0", s);
        Assert.Contains("txtCoins=5000 txtTickets=1", s);
        Assert.Contains("sound: music_muscle", s);
        Assert.True(Named("imgSign").activeSelf);
        s = Then("click btnCloseSign", "click btnBack", "click btnStart");
        Assert.Contains("[MenuView]", s);
        Assert.False(Named("imgSign").activeSelf);
    }

    [Fact]
    public void BrowsingStepsRoundTheCarsAndShowsOneModel()
    {
        string s = Run("click btnStart", "click btnNextCar");
        Assert.Contains("txtName=Viper txtPrice=10000", s);
        Assert.True(Named("imgLock").activeSelf);
        Assert.Equal(Color.blue, Find<CarsView>().CurrCarObj.GetComponent<PlayShare>().bodyMaterial.colors["_DiffuseColor"]);
        s = Then("click btnPreCar", "click btnPreCar");
        Assert.Contains("txtName=Thunder", s);
        Assert.Single(GameObject.all, g => g.GetComponent<PlayShare>() && g.activeInHierarchy);
    }

    [Fact]
    public void BuyingUnlocksForThePriceOrRefuses()
    {
        string s = Run("click btnStart", "click btnNextCar", "click btnBuy");
        Assert.Contains("NOT Enough Coins", s);
        Assert.True(CarManager.Instance.currentCar.Locked);
        ThePlayer.Coins = 12000;
        s = Then("click btnBuy");
        Assert.Contains("Unlock Success", s);
        Assert.False(CarManager.Instance.currentCar.Locked);
        Assert.Equal(2000, ThePlayer.Coins);
        Assert.False(Named("btnBuy").activeSelf);
    }

    [Fact]
    public void PaintingPreviewsResetsAndAppliesForCoins()
    {
        Assert.Contains("Locked", Run("click btnStart", "click btnNextCar", "click btnShowColor"));
        Then("click btnPreCar", "click btnShowColor", "click btnColor1");
        var material = Find<CarsView>().CurrCarObj.GetComponent<PlayShare>().bodyMaterial;
        Assert.Equal(Color.green, material.colors["_DiffuseColor"]);
        Then("click btnColorRest");
        Assert.Equal(Color.red, material.colors["_DiffuseColor"]);
        Then("click btnColor2", "click btnApplyColor");
        Assert.Equal(Color.blue, CarManager.Instance.currentCar.color);
        Assert.Equal(4500, ThePlayer.Coins);
        Assert.False(Named("imgColorPanel").activeSelf);
        ThePlayer.Coins = 100;
        Assert.Contains("NOT Enough Coins", Then("click btnShowColor", "click btnApplyColor"));
    }

    [Fact]
    public void UpgradesCostCoinsAndStopAtLevelThree()
    {
        string s = Run("click btnStart", "click btnUpgrade0", "click btnUpgrade0", "click btnUpgrade0");
        Assert.Contains("txtSpeedLevel=2", s);
        Assert.Contains("NOT Enough Coins", s);
        Assert.Equal(2000, ThePlayer.Coins);
        ThePlayer.Coins = 10000;
        s = Then("click btnUpgrade0", "click btnUpgrade0", "click btnUpgrade1", "click btnUpgrade2", "click btnUpgrade3");
        Assert.Contains("Highest Level", s);
        Assert.Contains("txtSpeedLevel=3 txtBrakeLevel=1 txtFuelLevel=1 txtAccLevel=1", s);
        Assert.Contains("Locked", Then("click btnNextCar", "click btnUpgrade3"));
    }

    [Fact]
    public void TheLotterySpendsATicketAndWinsCoinsAfterTwoSeconds()
    {
        Run("click btnStart", "click btnCloseSign");
        ThePlayer.Tickets = 2;
        Then("click btnBonus", "click btnBonus");
        Assert.Equal(1, ThePlayer.Tickets);
        Assert.Equal(5000, ThePlayer.Coins);
        Assert.Contains("Coins", Then("run 101"));
        Assert.Contains(ThePlayer.Coins - 5000, GameData.prizes);
        Assert.True(Find<Bonus>().IsOK);
    }

    [Fact]
    public void SigningInGivesTheDaysAwardOncePerDay()
    {
        string s = Run("click btnStart", "click btnSign0", "run 51", "click btnSign1");
        Assert.Equal(2, ThePlayer.Tickets);
        Assert.Contains("txtSignTime=23:59:5", s);
        Assert.Contains("no such command or shown button: click btnSign1", s);
        Assert.False(Find<CarsViewPresenter>().CheckTime());
        var before = System.DateTime.Now.AddDays(-2).AddMinutes(1);
        ThePlayer.Year = before.Year;
        ThePlayer.Month = before.Month;
        ThePlayer.Day = before.Day;
        ThePlayer.Hour = before.Hour;
        ThePlayer.Minute = before.Minute;
        Assert.True(Find<CarsViewPresenter>().CheckTime());
        ThePlayer.Year--;
        Assert.True(Find<CarsViewPresenter>().CheckTime());
        Find<CarsViewPresenter>().GetSignAward(3);
        Assert.Equal(12000, ThePlayer.Coins);
        Assert.DoesNotContain("txtSignTime", Then("click btnCloseSign"));
    }

    [Fact]
    public void PlatformRequestsReachTheStandInWithTheirValues()
    {
        Run("click btnStart", "click btnCloseSign");
        ThePlayer.Score1 = 700;
        string s = Then("click btnFreeCoins", "click btnRate", "click btnShare", "click btnRank", "click btnLevel", "click btnGame3");
        Assert.Contains("GetFreeCoint: no ad to show", s);
        Assert.Contains("RateGame", s);
        Assert.Contains("ShareOther", s);
        Assert.Contains("ShowLeaderboardsRequested score=700 board=1", s);
        Assert.Contains("ShowAchievementsRequested level=700", s);
        Assert.Contains("OpenDownload com.moto.traffic.race.bush", s);
        Assert.Equal(5000, ThePlayer.Coins);
    }

    [Fact]
    public void MuteSilencesEverySourceAndIsKept()
    {
        string s = Run("click btnStart", "click btnCloseSign", "click btnSet", "click btnMute");
        Assert.Contains("[SetView] txtMute=ON", s);
        Assert.True(PreviewLabs.PlayerPrefs.GetBool("Mute"));
        Assert.True(SoundManager.Instance.musicAudioCSource.mute);
        Assert.DoesNotContain("sound:", Then("click btnBack", "click btnNextCar"));
        Assert.Contains("txtMute=OFF", Then("click btnSet", "click btnMute"));
    }

    [Fact]
    public void MapSelectShowsTheMapAndStartsTheRaceOnTheChosenOne()
    {
        string s = Run("click btnStart", "click btnCloseSign", "click btnNext");
        Assert.Contains("[MapView] txtMap=City", s);
        Assert.Contains("[PopularizeView]", s);
        Assert.DoesNotContain("[PopularizeView]", Then("click btnBack"));
        Assert.Contains("scene: Game", Then("click btnMap1"));
        Assert.Equal("Highway", MapManager.Instance.currentMap.name);
    }

    [Fact]
    public void TipsHideAfterTwoSecondsAndBackReturnsToTheMenu()
    {
        string s = Run("click btnStart", "click btnCloseSign", "click btnNextCar", "click btnBuy");
        Assert.Contains("[TipView] txtMessage=NOT Enough Coins", s);
        Assert.Contains("sound: click", s);
        Assert.Contains("[TipView]", Then("run 99"));
        s = Then("run 2", "click btnBack");
        Assert.DoesNotContain("[TipView]", s);
        Assert.Contains("[MenuView]", s);
    }
}
