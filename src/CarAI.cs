/*
 * Drives one pooled traffic car along a lane. Each physics step it either moves straight or, for
 * the Chanage type, waits a random time, picks a new lane and slides sideways toward that lane's
 * x. Every 0.2 s two 10-unit rays look ahead and behind on the lm layers: a hit ahead sets
 * minSpeed and lights the red light, and a hit behind sets addSpeed. BeforeGetObject re-rolls
 * speed, timers and behaviour when the car is taken for reuse. On two-way maps, lanes One and Two
 * are turned to face the other way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum AIType
{
    Vertical, Chanage
}

public class CarAI : AI
{
    /// <summary>
    /// Rolled by BeforeGetObject; police mode forces Vertical.
    /// </summary>
    public AIType type;
    public Way way;

    /// <summary>
    /// Lane x positions indexed 0..3 for Way.One..Foure, read by RandomWay.
    /// </summary>
    float[] roadWay;

    public float speed;

    /// <summary>
    /// timer counts up toward restimer; while a lane change runs, restimer is parked at 10000 so no
    /// second change can start before the car settles.
    /// </summary>
    float timer;
    float restimer;

    bool change;

    Rigidbody rig;

    /// <summary>
    /// Set only from outside this class; the lane logic here writes to way instead.
    /// </summary>
    public Way newWay;

    GameObject lightRed;
    GameObject lightYellow;

    Vector3 dir;

    LayerMask lm = (1 << 2) | (1 << 10) | (1 << 13);

    /// <summary>
    /// Target x for the current lane change, set by RandomWay.
    /// </summary>
    public float temp;

    public bool addSpeed;
    public bool minSpeed;

    float rayTimer;
    private void Awake()
    {
        roadWay = RoadSetting.Instance.roadWay;
        rig = GetComponent<Rigidbody>();
        lightRed = transform.FindChild("LightRed").gameObject;
        lightYellow = transform.FindChild("LightYellow").gameObject;
    }

    void Start()
    {
        // On two-way maps lanes One and Two are turned 180 degrees; Translate moves along local
        // forward, so these cars then drive the opposite way.
        if (MapManager.Instance.currentMap.type == Map.Type.Two)
        {
            if (way == Way.One || way == Way.Two)
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
       
    }

    public void FixedUpdate()
    {

        switch (type)
        {
            case AIType.Vertical:
                MoveVertical();
                break;
            case AIType.Chanage:
                MoveChanage();
                break;
            default:
                break;
        }

        // Raycasts run only every 0.2 s; the addSpeed and minSpeed flags they set stay in force
        // between checks.
        rayTimer += Time.deltaTime;
        if (rayTimer > 0.2f)
        {
            rayTimer = 0;
            RayHit();
        }

        // Speed changes by 4 per second while a flag is set; if both rays hit, the two changes
        // cancel.
        if (addSpeed)
        {
            speed += Time.deltaTime * 4;
        }

        if (minSpeed)
        {
            speed -= Time.deltaTime * 4;
        }
    }

    public void BeforeGetObject()
    {
        // The float overload gives a speed from aiSpeed to aiSpeed+10; the int overload for
        // restimer excludes 10, so it is a whole 6 to 9 seconds.
        speed = Random.Range(GameMgr.Instance.aiSpeed, GameMgr.Instance.aiSpeed + 10);
        restimer = Random.Range(6, 10);
        timer = 0;

        // The int overload excludes the upper bound, so num is 0 or 1, an even split between the
        // two behaviours.
        int num = Random.Range(0, 2);
        switch (num)
        {
            case 0:
                type = AIType.Vertical;
                break;
            case 1:
                type = AIType.Chanage;
                break;
            default:
                break;
        }

        if (GameMgr.Instance.police)
        {
            type = AIType.Vertical;
        }

        // Repeats Start's orientation rule, because Start runs only once per object while this
        // reset runs on each reuse.
        if (MapManager.Instance.currentMap.type == Map.Type.Two)
        {
            if (way == Way.One || way == Way.Two)
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
    }

    void MoveVertical()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    void MoveChanage()
    {
        timer += Time.deltaTime;
        // First change after 6 to 9 s; later ones after 3 or 4 s, set when the previous slide
        // ends.
        if (timer >= restimer)
        {
            change = true;
            restimer = 10000;
            RandomWay();
            YellowLight();
        }
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        if (change)
        {
            // Slides sideways at 0.25 per second until x is within 0.2 of temp; e.g. at x 3 with
            // temp 1 it keeps sliding until x - temp falls below 0.2, then clears change and
            // re-arms the timer.
            if (transform.position.x - temp >= 0.2f)
            {
                transform.Translate(-transform.right * Time.deltaTime*0.25f);
            }
            else if (transform.position.x - temp < -0.2f)
            {
                transform.Translate(transform.right * Time.deltaTime * 0.25f);
            }
            else
            {
                change = false;
                timer = 0;
                restimer = Random.Range(3, 5);
            }
        }
    }

    void RandomWay()
    {
        // On two-way maps the car stays on its own side, picking One or Two, or Three or Foure;
        // elsewhere any of the four lanes, with roadWay[num] as the target x. The pick may be the
        // current lane, in which case the slide ends on the next check.
        int num;
        if (MapManager.Instance.currentMap.type == Map.Type.Two)
        {
            num = Random.Range(0, 2);
            if(way == Way.One || way == Way.Two)
            {
                switch (num)
                {
                    case 0:
                        way = Way.One;
                        temp = roadWay[0];
                        break;
                    case 1:
                        way = Way.Two;
                        temp = roadWay[1];
                        break;
                    default:
                        break;
                }
            }
            else if(way == Way.Three || way == Way.Foure)
            {
                switch (num)
                {
                    case 0:
                        way = Way.Three;
                        temp = roadWay[2];
                        break;
                    case 1:
                        way = Way.Foure;
                        temp = roadWay[3];
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            num = Random.Range(0, 4);
            switch (num)
            {
                case 0:
                    way = Way.One;
                    break;
                case 1:
                    way = Way.Two;
                    break;
                case 2:
                    way = Way.Three;
                    break;
                case 3:
                    way = Way.Foure;
                    break;
                default:
                    break;
            }
            temp = roadWay[num];
        }


    }

    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag == "Player")
        {
            // A hit from the player sets this car's velocity to 15 units per second along world
            // +z.
            rig.velocity = 15 * Vector3.forward;
        }
    }

    public void RedLight(bool b)
    {
        lightRed.SetActive(b);
    }

    public void YellowLight()
    {
        StartCoroutine(Yellow());
    }

    /// <summary>
    /// Runs four 0.1 s on-periods and leaves the light off at the end.
    /// </summary>
    IEnumerator Yellow()
    {
        int i = 0;
        while(i < 4)
        {
            lightYellow.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            lightYellow.SetActive(false);
            i++;
        }
    }

    /// <summary>
    /// The forward ray sets minSpeed and the backward ray sets addSpeed; both are recomputed on
    /// each check, so they clear once the ray stops hitting.
    /// </summary>
    void RayHit()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, 10, lm))
        {
            minSpeed = true;
        }
        else
        {
            minSpeed = false;
        }

        if (Physics.Raycast(transform.position, -transform.forward, out hit, 10, lm))
        {
            addSpeed = true;
        }
        else
        {
            addSpeed = false;
        }
        RedLight(minSpeed);
    }
}
