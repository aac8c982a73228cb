using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class RaceTests
{
    [Fact]
    public void TheRaceStartsWithTheUpgradedCarAFullTankAndTheClock()
    {
        string s = Race(0, false, "click btnUpgrade0", "click btnUpgrade2");
        // Each clicked upgrade adds to the base top speed of 140.
        Assert.Equal(150, PlayerCar.MaxSpeed);
        Assert.Equal(4, PlayerCar.Fuel, 1);
        Assert.Contains(PlayerCar.lineCarAudio.source, SetManager.Instance.audioList);
        Assert.False(SoundManager.Instance.musicAudioCSource.isPlaying);
        Assert.False(GamePlay.Instance.policeCar.gameObject.activeSelf);
        Assert.Contains("txtTime=59 txtDis=0 txtScore=0", s);
        Assert.Equal(1, Named("imgFull").GetComponent<Image>().fillAmount, 2);
    }

    [Fact]
    public void ThrottleBrakeAndSteerDriveTheCarWithinItsSpeeds()
    {
        Race();
        float pitch = PlayerCar.lineCarAudio.source.pitch;
        string s = Then("press btnThrottle", "run 400");
        Assert.Equal(140, PlayerCar.CurrentSpeed, 0);
        Assert.Contains("txtCurrentSpeed=140 txtCurrentGear=5", s);
        float z = PlayerCar.transform.position.z;
        Then("run 50");
        // 140 km/h is 140 / 3.6 ≈ 38.9 m/s, so this checks that 50 steps advance one second of
        // play, to the nearest metre.
        Assert.Equal(140 / 3.6f, PlayerCar.transform.position.z - z, 0);
        Assert.True(PlayerCar.lineCarAudio.source.pitch > pitch);
        Then("release btnThrottle", "press btnBrake", "run 400");
        // Braking for 400 steps stops at 28 in first gear, not at zero.
        Assert.Equal(28, PlayerCar.CurrentSpeed, 0);
        Assert.Equal(1, PlayerCar.m_GearNum);
        Then("press btnLeft", "run 20");
        Assert.True(PlayerCar.transform.position.x < 1);
        Assert.True(float.Parse(Named("txtDis").GetComponent<Text>().text) > 0.1f);
    }

    [Fact]
    public void NitroLiftsTheTopSpeedWhileFuelLastsAndEndsOnce()
    {
        Race();
        string s = Then("press btnThrottle", "press btnFull", "run 10");
        Assert.Equal(160, PlayerCar.MaxSpeed);
        Assert.True(PlayerCar.flame.activeSelf);
        Assert.Contains("sound: dq", s);
        Then("release btnFull");
        Assert.Equal(140, PlayerCar.MaxSpeed);
        Assert.False(PlayerCar.flame.activeSelf);
        // Holding nitro for 200 steps drains the tank, so the next press must not lift the top
        // speed.
        Then("press btnFull", "run 200", "release btnFull", "press btnFull");
        Assert.True(PlayerCar.Fuel <= 0);
        Assert.Equal(140, PlayerCar.MaxSpeed);
        Assert.False(PlayerCar.useFull);
        Assert.Equal(0, Named("imgFull").GetComponent<Image>().fillAmount, 1);
    }

    [Fact]
    public void HornSoundsAndTheCameraCyclesOverItsThreeSpots()
    {
        Race();
        Assert.Contains("sound: Car_Horn2", Then("click btnHorn"));
        Then("click btnCamera");
        Assert.Equal(PlayerCar.cameraFollow2, PlayerCar.cameraTransform.parent);
        Then("click btnCamera", "click btnCamera");
        Assert.Equal(PlayerCar.cameraFollow1, PlayerCar.cameraTransform.parent);
        Assert.Equal(0, GameMgr.Instance.currentCameraParentIndex);
    }

    [Fact]
    public void TrafficIsKeptAheadAndCarsLeftBehindGoBackToThePool()
    {
        Race(0, true);
        Then("run 1");
        var first = PoolW.Instance.used.ToList();
        Assert.True(first.Count >= 6);
        Assert.All(first, c => Assert.Contains(c.transform.position.x, RoadSetting.Instance.roadWay));
        Assert.All(first, c => Assert.True(c.transform.position.z > PlayerCar.transform.position.z));
        // Jumping 400 m forward leaves every car of the first batch behind, so all of them must be
        // returned and the pool refilled ahead.
        PlayerCar.transform.position += new Vector3(0, 0, 400);
        Then("run 1");
        Assert.All(first, c => Assert.False(c.activeSelf || PoolW.Instance.used.Contains(c)));
        Assert.True(PoolW.Instance.used.Count >= 6);
        Then("press btnThrottle", "run 600");
    }

    [Fact]
    public void OnAMapOfTypeTwoTheLeftLanesComeTowardThePlayer()
    {
        Race(1, true);
        Then("run 1");
        // On map type 1 the lanes up to Way.Two face 180 degrees and the rest face 0.
        Assert.All(PoolW.Instance.used, c => Assert.Equal(c.GetComponent<CarAI>().way <= Way.Two ? 180 : 0, c.transform.eulerAngles.y, 1));
    }

    [Fact]
    public void PassingACarScoresAndACarCloseBehindAnotherShowsItsRedLight()
    {
        Race();
        Traffic(Way.Foure, 4.5f, 20);
        var rear = Traffic(Way.One, -4.5f, 100);
        Traffic(Way.One, -4.5f, 105);
        Then("run 11");
        Assert.True(rear.minSpeed);
        Assert.True(rear.transform.FindChild("LightRed").gameObject.activeSelf);
        Assert.Contains("txtScore=100", Then("press btnThrottle", "run 100"));
        // The same pair is set up on map type 1, where only the rear car slows.
        Race(1);
        var ahead = Traffic(Way.One, -4.5f, 100);
        rear = Traffic(Way.One, -4.5f, 105);
        Then("run 11");
        Assert.True(rear.minSpeed);
        Assert.False(ahead.minSpeed);
    }

    [Fact]
    public void ThePoliceComesAt80AndACarItRamsBlinksBackToThePool()
    {
        Race();
        Assert.Contains("sound: siren", Then("press btnThrottle", "run 200"));
        var police = GamePlay.Instance.policeCar;
        Assert.True(police.gameObject.activeSelf);
        Assert.True(GameMgr.Instance.police);
        // A car put 3 m ahead of the police is rammed and blinks before it goes back to the pool.
        var ai = PoolW.Instance.GetAICar(Way.Three, police.transform.position + new Vector3(0, 0, 3));
        Assert.Equal(AIType.Vertical, ai.GetComponent<CarAI>().type);
        Then("run 1");
        Assert.False(ai.activeSelf);
        Then("run 45");
        Assert.DoesNotContain(ai, PoolW.Instance.used);
    }

    [Fact]
    public void TimeCountsDownUpInsideAnAddTimeBoxAndEndsTheRunAtZero()
    {
        Race();
        Then("run 100");
        // z 292 in lane x 1.5 lies inside an add-time box, so the clock goes up there and the time
        // background turns green.
        PlayerCar.transform.position = new Vector3(1.5f, 0, 292);
        Assert.Contains("txtTime=58", Then("run 50"));
        Assert.True(GameMgr.Instance.addTime);
        Assert.Equal(Color.green, Named("imgTimeBg").GetComponent<Image>().color);
        // Moving back to z 0 leaves the box, which must restore the white background without
        // ending the run.
        PlayerCar.transform.position = new Vector3(1.5f, 0, 0);
        Then("run 1");
        Assert.Equal(Color.white, Named("imgTimeBg").GetComponent<Image>().color);
        Assert.False(GameMgr.Instance.over);
        // At 50 steps a second, 3500 steps is 70 s, which outlasts the 59 s on the clock once the
        // car has left the add-time box.
        Assert.Contains("over", Then("run 3500"));
        Assert.False(Named("imgTime").activeSelf);
    }

    [Fact]
    public void TheHighSpeedBadgeCountsItsStreakAt100AndHidesBelow()
    {
        Race();
        Then("press btnThrottle", "run 300");
        Assert.True(Named("imgHighSpeed").activeSelf);
        Assert.True(float.Parse(Named("txtHighSpeed").GetComponent<Text>().text) > 0.5f);
        Then("release btnThrottle", "press btnBrake", "run 100");
        Assert.False(Named("imgHighSpeed").activeSelf);
    }

    [Fact]
    public void AFrontalHitEndsTheRunAndKeepsTheBestScoreButASideHitDoesNot()
    {
        Race();
        // The car beside the player at x 3.45 is only a side hit, so it plays its sound but must
        // not end the run.
        Traffic(Way.Foure, 3.45f, 0);
        Traffic(Way.Two, -1.5f, 10);
        var ahead = Traffic(Way.Three, 1.5f, 30);
        string s = Then("press btnThrottle", "run 20");
        Assert.Contains("sound: ZQ", s);
        Assert.False(GameMgr.Instance.over);
        s = Then("run 200");
        Assert.Contains("sound: Collsion", s);
        Assert.True(GameMgr.Instance.over);
        Assert.Equal(0, ahead.speed);
        // The best score keeps the 100 reached before the frontal hit.
        Assert.Equal(100, ThePlayer.Score0);
        Assert.False(Named("imgTime").activeSelf);
    }

    [Fact]
    public void OnAMapOfTypeNoACrashDoesNotEndTheRun()
    {
        Race(2);
        Traffic(Way.Three, 1.5f, 30);
        Then("press btnThrottle", "run 200");
        Assert.False(GameMgr.Instance.over);
        Assert.True(PlayerCar.transform.position.z > 40);
    }

    [Fact]
    public void PauseStopsTimeResumeGoesOnAndHomeReturnsToTheGarage()
    {
        Race();
        string s = Then("click btnPause", "run 10");
        Assert.Contains("[PauseView]", s);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(GameState.PAUSE, GameMgr.Instance.GameState);
        s = Then("click btnResume");
        Assert.Contains("[GameView]", s);
        Assert.Equal(1, Time.timeScale);
        s = Then("click btnPause", "click btnHome");
        // Leaving from the pause view must also restore the time scale to 1.
        Assert.Contains("scene: Garage\n[MenuView]", s);
        Assert.Equal(1, Time.timeScale);
    }
}
