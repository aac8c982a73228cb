/*
 * Moves the player vehicle by translating its transform, not by physics forces. Move takes steer,
 * accel and brake; it updates a speed in m/s from throttle, brake, coasting or fuel boost, keeps
 * it between 28 km/h and MaxSpeed, and moves the car forward and sideways. It tilts the body and
 * camera, derives the gear and Revs from the speed fraction (LineCarAudio reads Revs), and sets
 * the gauge needles. Collisions with AI cars can end the game through GameMgr; wall contact plays
 * repeating impact sounds.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class LineCarControl : MonoBehaviour
{

    /// <summary>
    /// speed is kept in m/s and 3.6 converts it to km/h, e.g. 10 m/s reads as 36.
    /// </summary>
    public float CurrentSpeed { get { return speed * 3.6f; } }     // the current speed of the car (in km/h)
    public bool isMoto;
    public Transform cameraTransform;
    public Transform cameraFollow1;
    public Transform cameraFollow2;
    public Transform cameraFollow3;
    public Transform cameraContnier;

    public Transform shadow;

    GameObject light;
    public GameObject backCamera;

    [HideInInspector]
    public TriggerStarFont tsf;
    [HideInInspector]
    public LineCarAudio lineCarAudio;          // Reference to the 'LineCarAudio' script
    [HideInInspector]
    public Rigidbody rigi;                     //  Reference to rigibody component
    [HideInInspector]
    public new Collider collider;
    public Transform Body;
    [SerializeField]
    GameObject hand;
    public GameObject rearLight;
    [SerializeField]
    public float maxSteerAngle = 45f;                        // maximum steer angle the car can have
    [SerializeField]
    Transform[] wheelMesh;                                    //  array of wheel meshs
    [SerializeField]
    Transform steeringWheel;                                //  reference to the steering wheell
    public float steery;
    public Transform speedPointer;                          //  speed pointer
    public Transform gearPointer;                           //  gear poniter

    [HideInInspector]
    public AudioSource fullAudioSource;
    [HideInInspector]
    public AudioSource skidAudioSource;

    public GameObject flame;

    private float speed;                                    // current speed of the car

    //full sparams
    [HideInInspector]
    public float Brake;
    [HideInInspector]
    public float Acc;
    [HideInInspector]
    public float Fuel;
    [HideInInspector]
    public float MaxSpeed;
    [HideInInspector]
    public bool start;

    /// <summary>
    /// Kept in 0..4 by GearChanging.
    /// </summary>
    public int m_GearNum;
    private float m_GearFactor;                            //Taking into account the factor of gear speed    
    /// <summary>
    /// Stays within 0..1, computed by CalculateRevs.
    /// </summary>
    public float Revs;                                     // public var   taking into account  gear factor 
    private static int NoOfGears = 5;                      // the no of gears


    private Vector3 v1 = new Vector3(0, 0, 0.01f);
    private Vector3 v2 = new Vector3(0, 0, -0.01f);

    float overZ;

    [HideInInspector]
    public bool useFull;

    public float bodyRotationY;
    public float bodyRotationX;
    public float bodyRotationZ;

    public float bodyRotationSpeed;

    public float pitch;

    private float gear1AngleZ = 96.5f;
    private float gear2AngleZ = 62.5f;
    private float gear3AngleZ = 28.5f;
    private float gear4AngleZ = -4.5f;
    private float gear5AngleZ = -38.5f;

    public float camerZ;

    float pedal;

    Quaternion target;
    Quaternion target2;
    Quaternion wheelTarget;

    public bool wheelControl;

    public Transform RL;
    public Transform RR;

    public GameObject skidMark;
    GameObject skR;
    GameObject skL;

    /// <summary>
    /// Sideways steering factor, 40 for motorbikes and 25 otherwise, used for the lateral
    /// translation in Move.
    /// </summary>
    public int Xspeed;

    /// <summary>
    /// 1 while boosting, so pedal counts as pressed.
    /// </summary>
    int full;

    public float motoX;
    public float motoY;
    public float motoZ;

    float speedPointerAngleZ;
    float gearPointerAngleZ;

    float timer;

    private void Awake()
    {
        lineCarAudio = GetComponent<LineCarAudio>(); // we are gonna get the linecarAudio component                
        speedPointerAngleZ = speedPointer.localEulerAngles.z;

        fullAudioSource = gameObject.AddComponent<AudioSource>();
        skidAudioSource = gameObject.AddComponent<AudioSource>();

        rigi = GetComponent<Rigidbody>();
        collider = GetComponent<Collider>();

        // Outside the Garage scene the car is live, so it needs a child named Light and enables
        // engine audio; in the Garage it is display-only, so the camera rig, shadow and hand are
        // hidden.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Garage")
        {
            light = transform.FindChild("Light").gameObject;
            light.SetActive(false);
            lineCarAudio.enabled = true;
            lineCarAudio.source.enabled = true;
        }
        else
        {
            cameraContnier.gameObject.SetActive(false);
            if(shadow)
            shadow.gameObject.SetActive(false);

            if (hand)
            {
                hand.SetActive(false);
            }
        }

        Xspeed = isMoto ? 40 : 25;
    }

    private void Start()
    {
        // Loads the boost sound named dq from SoundManager's resource directory.
        fullAudioSource.clip = ResManager.Instance.LoadPrefab(SoundManager.Instance.ResDir + "dq") as AudioClip;

        Body.transform.localPosition = Vector3.zero;
    }


    /// <summary>
    /// accel is clamped to 0..1, but the branches below match only exact 0 or 1; any other value,
    /// unless boosting, leaves speed as it is, apart from the limits applied later.
    /// </summary>
    public void Move(float steer, float accel, int brake)
    {
        //move the car according to the parameters given
        steer = Mathf.Clamp(steer, -1f, 1f);  // clammping between -1 to 1
        accel = Mathf.Clamp(accel, 0f, 1f);   // clammping between 0 to 1
        Vector3 v;
        Vector3 v2;


        // Without wheelControl the wheel (or handlebars, with motoX/Y/Z offsets and camera sway)
        // snaps to the steer angle; with it, the wheel eases toward the target at rate 5.
        if (!wheelControl)
        {
            if (isMoto)
            {
                steeringWheel.rotation = transform.rotation * Quaternion.Euler(motoX, motoY, steer * maxSteerAngle + motoZ);

                v.y = 0;
                v.z = 0;
                // The motorbike camera slides up to 0.3 sideways and rolls up to 8 degrees
                // opposite to steer.
                v.x = Mathf.Lerp(cameraTransform.localPosition.x, steer * 0.3f, Time.deltaTime * 2);
                cameraTransform.localPosition = v;

                cameraTransform.localRotation = Quaternion.Lerp(cameraTransform.localRotation, Quaternion.Euler(0, 0, -steer * 8), Time.deltaTime * 2);
            }
            else
                steeringWheel.rotation = transform.rotation * Quaternion.Euler(21, steery, steer * maxSteerAngle * -1);
        }
        else
        {
            wheelTarget = transform.rotation * Quaternion.Euler(21, 0, steer * maxSteerAngle * -1);
            steeringWheel.rotation = Quaternion.Lerp(steeringWheel.rotation, wheelTarget, Time.deltaTime * 5);
        }

        // Boost overrides the pedals: +10 m/s per second and 1 Fuel per second; when Fuel runs
        // out, MaxSpeed drops by 20 km/h and the flame and boost sound stop.
        if (useFull)
        {
            speed += Time.deltaTime * 10;
            Fuel -= Time.deltaTime * 1f;
            // These expressions keep the magnitude and set the sign: bodyRotationX is positive
            // only when both pedals are pressed; camerZ is positive when accelerating, boosting or
            // pressing both, and negative when braking or coasting.
            bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
            camerZ = (camerZ > 0 ? camerZ : -camerZ);
            full = 1;

            if (Fuel <= 0)
            {

                MaxSpeed -= 20;
                useFull = false;
                fullAudioSource.Stop();
                full = 0;
                bodyRotationX = (bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
                flame.SetActive(false);
            }
        }
        else if (accel == 1 && brake == 0)
        {
            speed += Time.deltaTime * Acc;  //calculate the new speed
            bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
            // p eases toward pitch while accelerating and back to 0 otherwise, which shifts the
            // engine pitch in LineCarAudio.
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, pitch, Time.deltaTime * 10);

            camerZ = (camerZ > 0 ? camerZ : -camerZ);
        }
        else if (accel == 0 && brake == 1)
        {
            speed -= Time.deltaTime * Brake;  //calculate the new speed
            bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
            camerZ = -(camerZ > 0 ? camerZ : -camerZ);
        }
        else if (accel == 0 && brake == 0)
        {
            speed -= Time.deltaTime * 2;  //calculate the new speed
            bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
            camerZ = -(camerZ > 0 ? camerZ : -camerZ);
        }
        else if (accel == 1 && brake == 1)
        {   //accel is 1 and brake is 1, then you kinda stop because brake overpowers gas
            speed -= Time.deltaTime * Brake;   //you calculate the speed based on the brake

            bodyRotationX = (bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
            camerZ = (camerZ > 0 ? camerZ : -camerZ);
        }

        // Clamped to 0..1; 0 only when coasting, and it scales the body's pitch tilt.
        pedal = accel + brake + full;
        pedal = Mathf.Clamp(pedal, 0, 1);

        // After game over the body slides back 20 units per second in local z and speed eases to 2
        // m/s; the speed limits, steering and camera updates are skipped.
        if (GameMgr.Instance.over)
        {
            overZ += Time.deltaTime * 20;
            v2.x = v2.y = 0;
            v2.z = -overZ;
            Body.localPosition = v2;
            
                speed = Mathf.Lerp(speed, 2, Time.deltaTime * 5);
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
        }
        else
        {
            // MaxSpeed * 0.27778 converts km/h back to m/s, so the cap equals MaxSpeed; e.g. 180
            // km/h caps speed at 50 m/s.
            if (CurrentSpeed >= MaxSpeed)
            {
                speed = MaxSpeed * 0.27778f;
            }

            // Minimum of 28 km/h, about 7.78 m/s, so the car never stops while playing.
            if (speed < 28 * 1f / 3.6f)
            {
                speed = 28 * 1f / 3.6f;
            }

            if (GameMgr.Instance.currentCameraParentIndex == 0)
            {
                // In camera view 0, forward speed shrinks with steering: at steer 1 the factor is
                // cos(6.28*16/360), which is cos(0.279), about 0.96.
                transform.Translate(Vector3.forward * Time.deltaTime * speed * Mathf.Cos(6.28f * (16 * steer / 360)));

            }
            else
            {
                transform.Translate(Vector3.forward * Time.deltaTime * speed);
                for (int i = 0; i < wheelMesh.Length; i++)
                {
                    wheelMesh[i].Rotate(Vector3.right * speed);
                }
            }

            // Sideways speed is asin of an angle in radians: a car (Xspeed 25) at full steer gets
            // asin(0.436), about 0.45 of forward speed. The argument stays inside -1..1 because
            // steer is clamped and 6.28*40/360 is about 0.70.
            transform.Translate(Vector3.right * Time.deltaTime * speed * Mathf.Asin(6.28f * (Xspeed * steer / 360)));

            // The body pitches with pedal and yaws and rolls with steer, eased at
            // bodyRotationSpeed.
            target = Quaternion.Euler(bodyRotationX * pedal, bodyRotationY * steer, bodyRotationZ * steer);
            Body.rotation = Quaternion.Lerp(Body.rotation, target, Time.deltaTime * bodyRotationSpeed);
            v.x = v.y = 0;
            v.z = camerZ;
            target2 = Quaternion.Euler(0, bodyRotationY * steer, 0);
            cameraFollow1.localPosition = Vector3.Lerp(cameraFollow1.localPosition, v, Time.deltaTime * 10);
        }

        //make the gears change
        CalculateRevs();
        GearChanging();    //let's do some magick

        // set pointer angle
        SetPointerAngle();

    }

    void SetPointerAngle()
    {
        Vector3 v;
        
        v.x = speedPointer.localEulerAngles.x;
        v.y = speedPointer.localEulerAngles.y;
        // The needle turns 180 degrees from rest at MaxSpeed; at half MaxSpeed it sits 90 degrees
        // past rest.
        v.z = speedPointerAngleZ + CurrentSpeed / MaxSpeed * 180;

        speedPointer.localEulerAngles = v;

        // Set Gear Pointer angle
        if (m_GearNum == 0)
        {

            // In gear 0 the needle goes from -70 to 131 as the gear factor rises; in higher gears
            // it starts at that gear's angle and moves to -70.
            gearPointerAngleZ = Mathf.Lerp(131, -70f, 1 - m_GearFactor);

        }
        else if (m_GearNum == 1)
        {

            gearPointerAngleZ = Mathf.Lerp(gear1AngleZ, -70, m_GearFactor);

        }
        else if (m_GearNum == 2)
        {

            gearPointerAngleZ = Mathf.Lerp(gear2AngleZ, -70f, m_GearFactor);

        }
        else if (m_GearNum == 3)
        {
            gearPointerAngleZ = Mathf.Lerp(gear3AngleZ, -70, m_GearFactor);

        }
        else if (m_GearNum == 4)
        {
            gearPointerAngleZ = Mathf.Lerp(gear4AngleZ, -70, m_GearFactor);

        }
        else if (m_GearNum == 5)
        {
            gearPointerAngleZ = Mathf.Lerp(gear5AngleZ, -70, m_GearFactor);

        }

        v.x = v.y = 0;
        v.z = gearPointerAngleZ;

        gearPointer.transform.localEulerAngles= v;
    }

    // let's make the gears change
    public void GearChanging()
    {
        // Each gear covers one fifth of f. In gear 1 the band is 0.2..0.4: f 0.45 shifts up to 2
        // and f 0.15 shifts down to 0. There is at most one shift in each direction per call, so a
        // large jump takes several steps.
        float f = Mathf.Abs(CurrentSpeed / MaxSpeed);
        float upgearlimit = (1 / (float)NoOfGears) * (m_GearNum + 1);
        float downgearlimit = (1 / (float)NoOfGears) * m_GearNum;

        if (m_GearNum > 0 && f < downgearlimit)
        {

            m_GearNum--;
        }

        if (f > upgearlimit && m_GearNum < (NoOfGears - 1))
        {
            m_GearNum++;
        }

    }

    // simple function to make a curve
    static float CurveFactor(float factor)
    {

        // 1 - (1 - x)^2
        return 1 - (1 - factor) * (1 - factor);
    }

    // unclamped version of Lerp, to allow value to exceed the from-to range
    public static float ULerp(float from, float to, float value)
    {

        // Example: from 0 to 1 with value 1.5 gives 1.5, not 1.
        return (1.0f - value) * from + value * to;

    }

    // calculate the gear factor
    void CalculateGearFactor()
    {

        float f = (1 / (float)NoOfGears);
        // gear factor is a normalised representation of the current speed within the current gear's range of speeds.
        // We smooth towards the 'target' gear factor, so that revs don't instantly snap up or down when changing gear.
        var targetGearFactor = Mathf.InverseLerp(f * m_GearNum, f * (m_GearNum + 1), Mathf.Abs(CurrentSpeed / MaxSpeed));
       
        m_GearFactor = Mathf.Lerp(m_GearFactor, targetGearFactor, Time.deltaTime * 5f);
    }


    void CalculateRevs()
    {
        // calculate engine revs (for display / sound)
        // (this is done in retrospect - revs are not used in force/power calculations)
        CalculateGearFactor();
        // revsRangeMax is always 1, and the minimum rises with gear along the curve: gear 2 gives
        // a minimum of 1 - 0.6² = 0.64, so Revs runs 0.64..1 in that gear.
        var gearNumFactor = m_GearNum / (float)NoOfGears;
        var revsRangeMin = ULerp(0f, 1f, CurveFactor(gearNumFactor));
        var revsRangeMax = ULerp(1f, 1f, gearNumFactor);
        Revs = ULerp(revsRangeMin, revsRangeMax, m_GearFactor);
    }

    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag == "AI")
        {
            if(UnityEngine.Random.Range(0, 2) == 1)
            SoundManager.Instance.PlayAudio("medium_horn_0");
            else
            SoundManager.Instance.PlayAudio("medium_horn_1");

            SoundManager.Instance.PlayAudio("ZQ", transform.position);

            // The game ends only if the player is over 10 m/s faster than the AI car or the two
            // face more than 90 degrees apart, tsf.Check passes, and the map type is not No.
            // AI-tagged objects must carry CarAI for this lookup. Cars (not motorbikes) then
            // become kinematic triggers, so physics no longer pushes them.
            if ((speed - col.gameObject.GetComponent<CarAI>().speed > 10 || Vector3.Angle(transform.forward, col.transform.forward) > 90))
            {
                if (tsf.Check(col.gameObject) && MapManager.Instance.currentMap.type != Map.Type.No)
                {
                    SoundManager.Instance.PlayAudio("Collsion");
                    lineCarAudio.source.Stop();
                    GameMgr.Instance.over = true;
                    GameMgr.Instance.CarCollisionOver(col.gameObject);
                    if(!isMoto)
                    {

                        rigi.isKinematic = true;
                        collider.isTrigger = true;
                    }
                }
            }
        }

        if(col.gameObject.tag == "Wall")
        {
            SoundManager.Instance.PlayAudio("ZQ", transform.position);
        }
    }

    void OnCollisionStay(Collision col)
    {
        if (col.gameObject.tag == "Wall")
        {
            timer += Time.deltaTime;
            // Impacts repeat every 10/speed seconds of contact, e.g. every 0.5 s at 20 m/s;
            // subtracting instead of zeroing keeps the rhythm steady.
            if(timer > 10 / speed)
            {
                SoundManager.Instance.PlayAudio("ZQ", transform.position);
                timer -= 10 / speed;
            }

        }
    }
}
