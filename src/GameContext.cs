/*
 * Keeps a single GameContext alive across scene loads. The first one to wake becomes gameContext
 * and is kept; any later one destroys its own object, so the first prefabs array stays in use
 * after the Garage is loaded again.
 */
using UnityEngine;

public class GameContext : MonoBehaviour
{
    public static GameContext gameContext;
    /// <summary>
    /// The player cars by id.
    /// </summary>
    public GameObject[] prefabs;

    void Awake()
    {
        if (gameContext != null)
        {
            Destroy(gameObject);
            return;
        }
        gameContext = this;
        DontDestroyOnLoad(gameObject);
    }
}
