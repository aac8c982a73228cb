using UnityEngine;

public enum Way
{
    One, Two, Three, Foure
}

public class RoadSetting : MonoBehaviour
{
    public static RoadSetting Instance;
    /// <summary>
    /// The x of the four lanes.
    /// </summary>
    public float[] roadWay;

    void Awake()
    {
        Instance = this;
    }
}
