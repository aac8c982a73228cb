/// <summary>
/// Holds the shared held-key state (left, right, accelerate, brake) that GameMgr.GameUpdate reads
/// each frame to drive the car.
/// </summary>
public class InputSystem
{
    public static InputSystem inputSystem = new InputSystem();
    public bool left;
    public bool right;
    public bool accel;
    public bool brake;

    public void Brake(bool b)
    {
        brake = b;
    }

    public void Accel(bool b)
    {
        accel = b;
    }
}
