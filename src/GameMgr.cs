/*
 * Runs the race for the player's car. InitPlayer must run first: it sets the car's stats from the
 * selected car and its upgrades, then resets the clock, score and flags. GameUpdate is called each
 * frame, feeds input to the car, advances distance and clock, and refreshes the race info views
 * until the run is over. PassCar, CarFull, SetCameraParent and CarCollisionOver react to race
 * events. Over records the best score for the current map.
 */
using UnityEngine;

/// <summary>
/// The race: the player's car, the clock, the score and the end of a run.
/// </summary>
public class GameMgr
{
    public static GameMgr Instance = new GameMgr();

    public bool addTime;
    public bool over;
    public bool police;
    public bool useFull;
    public bool menuBack;
    public bool isShowSign;
    public float aiSpeed;
    public int currentCameraParentIndex;
    public LineCarControl lineCarControl;
    public SpawnParent spawnParent;
    public GameState GameState;

    int score;
    float distance;
    float time;
    int gear;
    float highSpeedTime;
    float fullFuel;

    GameInfoViewPresenter Info { get { return ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance; } }

    public void InitPlayer()
    {
        Car car = CarManager.Instance.currentCar;
        // Stats are the base value plus level × step. For example, Falcon with fuel level 1 gets 3
        // + 1 × 1 = 4 fuel, which is also stored as fullFuel for the gauge.
        lineCarControl.MaxSpeed = car.MaxSpeed + car.SpeedLevel * GameData.speedStep;
        lineCarControl.Acc = car.Acc + car.AccLevel * GameData.accStep;
        lineCarControl.Brake = car.Brake + car.BrakeLevel * GameData.brakeStep;
        lineCarControl.Fuel = fullFuel = car.Fuel + car.FuelLevel * GameData.fuelStep;
        lineCarControl.tsf = lineCarControl.GetComponentInChildren<TriggerStarFont>();
        aiSpeed = GameData.aiSpeed;
        score = 0;
        distance = 0;
        time = GameData.startTime;
        gear = lineCarControl.m_GearNum;
        highSpeedTime = 0;
        currentCameraParentIndex = 0;
        // Every run flag is cleared, so a race started after a finished one does not begin over.
        over = addTime = police = useFull = false;
        GameState = GameState.PLAY;
        Info.ShowTimeOrDistance(true);
        Info.UpdateScore(score);
        Info.UpdateTime((int)time);
        ViewPresenterMono<GameViewPresenter, GameView>.Instance.UpdateFull(1);
    }

    public void GameUpdate()
    {
        InputSystem input = InputSystem.inputSystem;
        // Steering is -1, 0 or 1, and holding both left and right gives 0. Input still reaches the
        // car after the run is over, so it keeps moving and braking.
        lineCarControl.Move((input.left ? -1 : 0) + (input.right ? 1 : 0), input.accel ? 1 : 0, input.brake ? 1 : 0);
        if (over)
        {
            return;
        }
        police = GamePlay.Instance.policeCar != null && GamePlay.Instance.policeCar.gameObject.activeSelf;
        float kmh = lineCarControl.CurrentSpeed;
        // Speed in km/h is turned into km per frame. For example, at 72 km/h and a 0.02 s frame:
        // 72 / 3.6 = 20 m/s, × 0.02 = 0.4 m, / 1000 = 0.0004 km.
        distance += kmh / 3.6f * Time.deltaTime / 1000;
        // The clock counts down, but counts up instead while addTime is set.
        time += addTime ? Time.deltaTime : -Time.deltaTime;
        Info.UpdateCurrentSpeed(kmh);
        Info.UpdateDistance(distance);
        Info.UpdateTime((int)time);
        // The info view and the gear-change audio are only touched when the gear actually changes.
        if (lineCarControl.m_GearNum != gear)
        {
            gear = lineCarControl.m_GearNum;
            Info.UpdateGear(gear);
            lineCarControl.lineCarAudio.StartCoroutine(lineCarControl.lineCarAudio.Chanage());
        }
        // The high-speed timer only grows while speed stays at or above the threshold; dropping
        // below resets it to zero and hides it.
        if (kmh >= GameData.highSpeed)
        {
            highSpeedTime += Time.deltaTime;
            Info.ShowOrHideHighSpeed(true);
            Info.UpdateHighSpeed(highSpeedTime);
        }
        else
        {
            highSpeedTime = 0;
            Info.ShowOrHideHighSpeed(false);
        }
        // The gauge shows the fuel left as a fraction of the full tank set in InitPlayer.
        ViewPresenterMono<GameViewPresenter, GameView>.Instance.UpdateFull(lineCarControl.Fuel / fullFuel);
        if (time <= 0)
        {
            Over();
        }
    }

    public void PassCar()
    {
        score += GameData.passScore;
        Info.UpdateScore(score);
    }

    /// <summary>
    /// Nitro on (only while there is fuel) or off.
    /// </summary>
    public void CarFull(bool b)
    {
        // Turning nitro on while it is already on, or off while it is off, does nothing, so the
        // ±20 below is never applied twice. Nitro also cannot be turned on with an empty tank.
        if (b == lineCarControl.useFull || (b && lineCarControl.Fuel <= 0))
        {
            return;
        }
        // For example, a car with a max speed of 160 runs at 180 with nitro and goes back to 160
        // when it is turned off.
        lineCarControl.MaxSpeed += b ? 20 : -20;
        lineCarControl.useFull = b;
        lineCarControl.flame.SetActive(b);
        if (b)
        {
            lineCarControl.fullAudioSource.Play();
        }
        else
        {
            lineCarControl.fullAudioSource.Stop();
        }
    }

    public void SetCameraParent()
    {
        // Cycles 0, 1, 2, 0 through the three follow points. The camera starts under the first
        // one, so the first call moves it to the second.
        currentCameraParentIndex = (currentCameraParentIndex + 1) % 3;
        Transform[] follows = { lineCarControl.cameraFollow1, lineCarControl.cameraFollow2, lineCarControl.cameraFollow3 };
        Transform cam = lineCarControl.cameraTransform;
        cam.SetParent(follows[currentCameraParentIndex]);
        cam.localPosition = Vector3.zero;
        cam.localRotation = Quaternion.identity;
    }

    public void CarCollisionOver(GameObject car)
    {
        // The AI car that was hit is stopped before the run ends.
        car.GetComponent<CarAI>().speed = 0;
        Over();
    }

    void Over()
    {
        over = true;
        Info.ShowTimeOrDistance(false);
        Player p = PlayerManager.Instance.player;
        // Only map ids 0 to 2 keep a score; each keeps the higher of the stored best and this
        // run's score.
        switch (MapManager.Instance.currentMap.id)
        {
            case 0:
                p.Score0 = System.Math.Max(p.Score0, score);
                break;
            case 1:
                p.Score1 = System.Math.Max(p.Score1, score);
                break;
            case 2:
                p.Score2 = System.Math.Max(p.Score2, score);
                break;
        }
    }
}
