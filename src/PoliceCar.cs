/*
 * Chases the player with a police car. Each physics step it compares its z with the player's.
 * While not ahead, it gains 5 per second, drags the road object just behind itself, and every 0.2
 * s casts a forward ray from each lane point. Once ahead, it eases its speed toward the player's.
 * ChooseRoad picks the lane with the farthest stored hit, and Move steers to that lane while
 * behind, or toward the player's x once in front. AI cars it hits blink and then go back to the
 * pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoliceCar : MonoBehaviour
{
    public Transform road;
    public Transform body;
    public Transform Wheel1;
    public Transform Wheel2;
    public Transform BlueLight;
    public Transform RedLight;
    public Transform[] roadWays;

    public float speed;
    public float angle;
    public float angleSpeed;

    public float gotoRoad;

    public int roadId;

    bool b;

    bool change;

    float rayTimer;

    Quaternion target;

    public LineCarControl player;

    float steer;

    public AudioSource audio;

    float dis;

    /// <summary>
    /// One slot per lane point; RayHit fills one per roadWays entry and ChooseRoad reads all four,
    /// so roadWays needs at least four entries.
    /// </summary>
    RaycastHit[] hit = new RaycastHit[4];

    /// <summary>
    /// Hysteresis: 10 while catching up and 0 once ahead, so matching starts only 10 units past the
    /// player and lasts until the car falls behind the player.
    /// </summary>
    float lead = 10;

    LayerMask lm = (1 << 2) | (1 << 10) | (1 << 13);

    private void Start()
    {
        audio.Play();
    }

    private void FixedUpdate()
    {
        if (transform.position.z > player.transform.position.z + lead)
        {
            // 0.277 converts km/h to m/s; the target is 2 m/s below the player's speed, so the
            // police car drifts back.
            speed = Mathf.Lerp(speed, GameMgr.Instance.lineCarControl.CurrentSpeed * 0.277f - 2f, Time.deltaTime);
            lead = 0;
        }
        else
        {
            lead = 10;
            speed += Time.deltaTime * 5;
            Vector3 pos = transform.position;
            pos.x = road.transform.position.x;
            pos.z = transform.position.z - 2f;
            road.position = pos;

            rayTimer += Time.deltaTime;
            if (rayTimer > 0.2f)
            {
                rayTimer = 0;
                RayHit();
            }
        }

        ChooseRoad();
        Move();
    }

    int ChooseRoad()
    {
        // Only a strictly larger distance replaces f, so ties keep the lower index; distances 5,
        // 30, 30, 12 select lane 1.
        float f = hit[0].distance;
        int id = 0;
        for (int i = 0; i < hit.Length; i++)
        {
            if (hit[i].distance > f)
            {
                f = hit[i].distance;
                id = i;
            }
        }
        gotoRoad = roadWays[id].position.x;
        dis = hit[id].distance;
        roadId = id;
        return id;
    }

    void Move()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        Wheel1.transform.Rotate(Vector3.right, speed);
        Wheel2.transform.Rotate(Vector3.right, speed);
        BlueLight.transform.Rotate(Vector3.up, 10f);
        RedLight.transform.Rotate(Vector3.up, 10f);

        // Within 10 units ahead of the player or behind, it slides 5 per second to the chosen
        // lane; farther ahead it closes on the player's x at 4% of speed, with steer smoothed.
        if (transform.position.z < player.transform.position.z + 10)
        {
            if (transform.position.x - gotoRoad >= 0.2f)
            {
                transform.Translate(-transform.right * Time.deltaTime * 5);
                steer = -1;
            }
            else if (transform.position.x - gotoRoad <= -0.2f)
            {
                transform.Translate(transform.right * Time.deltaTime * 5);
                steer = 1;
            }
            else
            {
                steer = 0;
            }
        }
        else
        {
            if (transform.position.x - player.transform.position.x >= 0.2f)
            {
                transform.Translate(-transform.right * Time.deltaTime * speed * 0.04f);
                steer = Mathf.Lerp(steer, -1, Time.deltaTime * 2);
            }
            else if (transform.position.x - player.transform.position.x <= -0.2f)
            {
                transform.Translate(transform.right * Time.deltaTime * speed * 0.04f);
                steer = Mathf.Lerp(steer, 1, Time.deltaTime * 2);
            }
            else
            {
                steer = Mathf.Lerp(steer, 0, Time.deltaTime * 2);
            }
        }


        // The body yaws by up to angle degrees with steer.
        target = Quaternion.Euler(0, steer * angle, 0);
        body.rotation = Quaternion.Lerp(body.rotation, target, Time.deltaTime * angleSpeed);
    }

    void RayHit()
    {
        for (int i = 0; i < roadWays.Length; i++)
        {

            // Rays start at the lane points, not the car, and run along world +z for up to 1000
            // units.
            if (Physics.Raycast(roadWays[i].position, Vector3.forward, out hit[i], 1000, lm))
            {
                Debug.DrawRay(roadWays[i].position, Vector3.forward * hit[i].distance, Color.red);
            }
        }

    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "AI")
        {
            StartCoroutine(HideCar(col.gameObject));
        }
    }

    /// <summary>
    /// Blinks the hit car twice at 0.2 s intervals, then hands it to PoolW.HideAICar.
    /// </summary>
    IEnumerator HideCar(GameObject go)
    {
        go.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        go.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        go.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        go.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        PoolW.Instance.HideAICar(go);
    }
}
