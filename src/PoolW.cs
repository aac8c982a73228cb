/*
 * Hands out AI cars and takes them back. GetAICar reuses a hidden car when one is queued and
 * instantiates a random prefab otherwise, places it in its lane and activates it. HideAICar
 * deactivates a car and queues it for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pool of AI cars: those handed out (used) and those hidden for reuse.
/// </summary>
public class PoolW : MonoBehaviour
{
    public static PoolW Instance;
    public GameObject[] prefabs;
    public List<GameObject> used = new List<GameObject>();
    Queue<GameObject> hidden = new Queue<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    public GameObject GetAICar(Way way, Vector3 pos)
    {
        GameObject go = hidden.Count > 0 ? hidden.Dequeue() : Instantiate(prefabs[Random.Range(0, prefabs.Length)]);
        used.Add(go);
        CarAI ai = go.GetComponent<CarAI>();
        ai.way = way;
        // temp is the lane's x from RoadSetting, indexed by the Way value.
        ai.temp = RoadSetting.Instance.roadWay[(int)way];
        go.transform.position = pos;
        go.SetActive(true);
        // BeforeGetObject runs after the car is placed and active, so it sees its final lane and
        // position.
        ai.BeforeGetObject();
        return go;
    }

    public void HideAICar(GameObject go)
    {
        go.SetActive(false);
        // Only a car that was handed out is queued. Hiding a car twice, or one never handed out,
        // deactivates it without queuing it again.
        if (used.Remove(go))
        {
            hidden.Enqueue(go);
        }
    }
}
