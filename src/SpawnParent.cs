using UnityEngine;

/// <summary>
/// Keeps traffic ahead of the player and hands cars left behind back to the pool.
/// </summary>
public class SpawnParent : MonoBehaviour
{
    public GameObject play;
    float lastZ;

    void FixedUpdate()
    {
        if (!play || GameMgr.Instance.over)
        {
            return;
        }
        float z = play.transform.position.z;
        if (lastZ < z)
        {
            lastZ = z;
        }
        while (lastZ < z + GameData.lookAhead)
        {
            lastZ += GameData.gap;
            Way way = (Way)Random.Range(0, 4);
            PoolW.Instance.GetAICar(way, new Vector3(RoadSetting.Instance.roadWay[(int)way], transform.position.y, lastZ));
        }
        foreach (GameObject car in PoolW.Instance.used.ToArray())
        {
            if (car.transform.position.z < z - 50)
            {
                PoolW.Instance.HideAICar(car);
            }
        }
    }
}
