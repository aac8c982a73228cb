/// <summary>
/// Events sent by UI buttons, matched from button names; GameState names the play, pause and
/// car-select states.
/// </summary>
public enum ViewEvent
{
    Back, Next, PreCar, NextCar, BuyCar, FreeCoins, ColorRest, ShowColor, ChangeColor, ApplyColor, Upgrade, Bonus,
    Rate, Share, Rank, Level, Set, Game3, Sign,
    Left, Right, Brake, Throttle, Pause, Full, Horn, CameraChange,
    Map, Mute, Resume, Home
}

public enum GameState
{
    PLAY, PAUSE, CARSSELECT
}
