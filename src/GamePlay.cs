/*
 * Sets up a race scene. Start spawns the selected car prefab, registers it with GameMgr, the
 * spawner and SetManager's audio list, stops background music, and prepares the police car: either
 * loaded from resources and kept hidden, or an existing one enabled. FixedUpdate drives GameMgr's
 * per-step update and, when the player reaches 80 km/h, releases a hidden police car 20 units
 * behind.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour
{
    public static GamePlay Instance;
    public SpawnParent spawnParent;
    public Transform CameraFollow3;
    public Vector3 follow;

    public PoliceCar policeCar;

    public Transform roads;
    public Transform[] roadWay;
    // Use this for initialization
    void Start()
    {
        // GamePlay.Instance stays null until this Start has run.
        Instance = this;
        follow.x = transform.position.x;
        follow.y = transform.position.y + 7f;
        follow.z = 8.05f;
        GameMgr.Instance.over = false;
        // The prefab index is the current car's id, so prefabs must be ordered by car id.
        GameObject go = Instantiate(GameContext.gameContext.prefabs[CarManager.Instance.currentCar.id], transform.position, transform.rotation);
        spawnParent.play = go;
        GameMgr.Instance.lineCarControl = go.GetComponent<LineCarControl>();
        GameMgr.Instance.spawnParent = spawnParent;
        SetManager.Instance.audioList.Add(GameMgr.Instance.lineCarControl.lineCarAudio.source);

        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.StopBGM();
        }

        GameMgr.Instance.InitPlayer();
        if (policeCar == null)
        {
            GameObject policeGo = Instantiate(ResManager.Instance.LoadPrefab("PoliceCar")) as GameObject;
            policeGo.transform.position = transform.position;
            policeGo.transform.rotation = transform.rotation;
            policeCar = policeGo.GetComponent<PoliceCar>();
            policeCar.road = roads;
            policeCar.roadWays = roadWay;
            policeCar.player = GameMgr.Instance.lineCarControl;
            policeCar.gameObject.SetActive(false);
        }
        else
        {
            policeCar.player = GameMgr.Instance.lineCarControl;
            policeCar.gameObject.SetActive(true);
        }

    }

    void FixedUpdate()
    {
        GameMgr.Instance.GameUpdate();

        // CurrentSpeed is in km/h. The activeSelf check makes this run once: after activation the
        // condition fails, so the police car is placed only on the step it is released.
        if (GameMgr.Instance.lineCarControl.CurrentSpeed >= 80 && policeCar && !policeCar.gameObject.activeSelf)
        {
            Vector3 v;
            v.x = transform.position.x;
            v.y = transform.position.y;
            v.z = GameMgr.Instance.lineCarControl.transform.position.z - 20;
            policeCar.speed = 25;
            policeCar.gameObject.SetActive(true);
            policeCar.transform.position = v;
        }
    }
}
