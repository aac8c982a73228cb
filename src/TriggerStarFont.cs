using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The trigger box at the front of the player's car: what is inside it.
/// </summary>
public class TriggerStarFont : MonoBehaviour
{
    List<GameObject> inside = new List<GameObject>();

    void OnTriggerEnter(Collider col)
    {
        inside.Add(col.gameObject);
    }

    void OnTriggerExit(Collider col)
    {
        inside.Remove(col.gameObject);
    }

    public bool Check(GameObject go)
    {
        return inside.Contains(go);
    }
}
