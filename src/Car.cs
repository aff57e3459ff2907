/*
 * Drives a lane-based runner car. Update reads jump and lane input into CarVelocity and applies
 * gravity. FixedUpdate steers x toward the chosen lane, moves the car, caps its height and drags
 * the camera's z along. The segment callbacks compare heights and widths to detect crashes. Every
 * crash goes through CarHitSomething, which spends a life and raises OnHitSomething. That starts a
 * coroutine that hides the car and then resumes play or ends the game, and it respawns the car
 * with a shield. GameManager.Instance.Running gates both update loops.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.Events;



public class Car : Singleton<Car>

{
    [Header("Audio")]
    public AudioSource AudioSource;
    public AudioClip TrunRotation;
    public AudioClip JumpAudio;
    public AudioClip CoinAudio;

    [Header("Stats")]
    public CarStats CarStats;


    [Header("Jump")]

    public float JumpForce = 9f;


    [Header("Swerve")]


    public float SwerveShapness = 20f;

    [Header("General")]

    public float gravityForce = 20f;



    public float GroundCheckDistance = 0.5f;

    public LayerMask GroundCheckLayer = -1;

    public GameObject ShieldPrefab;

    public GameObject camera;

    public GameObject HitVFX;
    public GameObject CarPrefab;

    public bool HitSomething;

    public float MaxCarLife = 5;

    public float worldDistance;

    public int widthAmount;

    public float CarLenght = 2f;

    public float CarJumpHeight = 2f;

    public float InvincibleTime = 2f;

    public float DirectionOffect = 1f;




    /// <summary>
    /// Written when a jump starts, with the current segment's height.
    /// </summary>
    public float JumpHeight { get; set; }



    public float Speed = 10f;

    public float JumpLenth = 6f;
    public Rigidbody rigidbody;
    public Vector3 lastPosition;








    public bool IsJump;

    public float Torque = 0f;


    /// <summary>
    /// Reports m_CurrentCarLife, which Start fills from MaxCarLife. Crashes spend
    /// CarStats.currentLife instead.
    /// </summary>
    public float CurrentCarLife

    {

        get

        {

            return m_CurrentCarLife;

        }

    }

    public bool Invincible { get; set; }




    /// <summary>
    /// Velocity in units per second, applied by FixedUpdate through Translate. Update, the lane
    /// steering and Jetpack all modify it.
    /// </summary>
    public Vector3 CarVelocity { get; set; }



    public bool IsGround { get; set; }

    Vector3 currentPosition;

    Vector3 targetDirectionIndex;



    public Segment currentSegment;

    /// <summary>
    /// The signed lane offset from the segment's StartPos, with 0 as the centre lane.
    /// </summary>
    public int CurrentDirectionIndex;

    public int CurrentCharacterHeight;


    public UnityAction OnHitSomething;

    Vector3 jumpHeightPosition;

    float jumpSpeed;



    /// <summary>
    /// Distance the camera keeps behind the car on z. GameManager.StartGame sets it from the car's
    /// z minus the camera's z.
    /// </summary>
    public float m_OffsetWithTarget;



    public float m_CurrentCarLife;



    /// <summary>
    /// A short probe while airborne, so the car lands only when actually touching ground. Once
    /// grounded, the longer GroundCheckDistance keeps it stuck over small dips.
    /// </summary>
    const float K_GroundCheckDistanceInAir = 0.07f;

    /// <summary>
    /// For this long after a jump, ground checks are skipped, so the take-off frame does not
    /// re-ground the car.
    /// </summary>
    const float K_JumpGroundingPreventTime = 0.2f;



    public new Collider collider;




    float m_LastJumpTime = 0;

    IEnumerator m_HitSomethingRoutine;

    IEnumerator m_InvincibleRoutine;


    // Start is called before the first frame update

    void Start()

    {

        this.m_CurrentCarLife = MaxCarLife;



        // Every life loss raised through OnHitSomething starts the crash coroutine.
        OnHitSomething += OnCarHitSomething;

    }





    /// <summary>
    /// Sets IsGround and returns it. A thin box (0.1 high, as wide and deep as the collider) is
    /// cast down from the collider centre. If that misses but the collider already overlaps ground,
    /// the car is snapped to the segment's top surface.
    /// </summary>
    bool CheckGround()

    {

        float chosenGroundCheckDistance = IsGround ? GroundCheckDistance : K_GroundCheckDistanceInAir;

        IsGround = false;


        if (collider == null)
        {

            Debug.LogError("collider is not in gamobject" + this.gameObject.name);
        }


        if (Time.time > this.m_LastJumpTime + K_JumpGroundingPreventTime)

        {



            var extend = collider.bounds.extents;

            extend = new Vector3(extend.x, 0.05f, extend.z);


            if (Physics.BoxCast(collider.bounds.center, extend, Vector3.down, out RaycastHit hit, Quaternion.identity, chosenGroundCheckDistance + collider.bounds.extents.y, GroundCheckLayer, QueryTriggerInteraction.Ignore))

            {

          
                // This only lifts the car onto a surface above it and never pulls it down.
                if(hit.point.y > transform.position.y)
                {

                    transform.position = new Vector3(transform.position.x , hit.point.y, transform.position.z);
                }

                IsGround = true;

            }


            else
            {

                Collider[] colliders = Physics.OverlapBox(collider.bounds.center, collider.bounds.extents, Quaternion.identity, GroundCheckLayer);

                if (colliders.Length != 0)
                {
                   Vector3 finalPosition = transform.position;

                    // The top of the segment is its start y plus its Height.
                    transform.position = new Vector3(finalPosition.x,currentSegment.GetStartPosition().y + currentSegment.Height,finalPosition.z);

                    IsGround = true;
                }

            }

        }



        return IsGround;

    }





    void Update()



    {

        if (!GameManager.Instance.Running)

        {

            return;

        }


        // Falling below y = -1 counts as a crash.
        if(transform.position.y < -1)
        {

            CarHitSomething();
        }



        if (currentSegment == null)


        {

            return;

        }


        // The sideways swerve speed is kept, vertical speed is cleared, and forward speed is
        // Speed.
        Vector3 tempVelocity = new Vector3(CarVelocity.x, 0, Speed );








        CheckGround();






        // handle jumping

        if (IsGround)

        {

           // While grounded, the velocity is rebuilt each frame, so any leftover fall speed is
           // dropped.
           CarVelocity = tempVelocity;

            IsJump = false;

          


            if (CarInputHandler.Instance.GetCarWhetherJump())



            {

                if (!IsJump)

                {
                    this.jumpHeightPosition = transform.position;


                    this.JumpHeight = currentSegment.Height;



                    this.jumpSpeed = this.JumpForce;

                    m_LastJumpTime = Time.time;

                    // Jump input is only read while grounded, which prevents jumping again in
                    // mid-air.
                    CarVelocity += Vector3.up * JumpForce;
                    IsGround = false;

                 



                    IsJump = true;


                    AudioSource.PlayOneShot(JumpAudio);

                }

            }






        }



        else

        {

            // Gravity only acts while airborne.
            CarVelocity += Vector3.down * gravityForce * Time.deltaTime;

        }






        


        int positionIndex = CarInputHandler.Instance.GetCarTargetDirectionIndex();



        if (positionIndex != 0 && currentSegment != null)

        {




            // Lanes are bounded by half the segment width using integer division. With WidthAmout
            // 5 the limit is 2, allowing indices -2 to 2.
            if (Mathf.Abs(CurrentDirectionIndex + positionIndex) <= currentSegment.WidthAmout / 2)

            {

                CurrentDirectionIndex += positionIndex;

                AudioSource.PlayOneShot(TrunRotation);


            }

        }








    }



    void FixedUpdate()



    {

        if (!GameManager.Instance.Running)

        {

            return;

        }




        // The target x is StartPos.x + CurrentDirectionIndex * DirectionOffect. Outside a 0.13
        // dead zone the car swerves at the fixed speed SwerveShapness. For example, with index 1,
        // offset 1, start x 0 and the car at 0, the target is 1, so x velocity becomes +20.
        if (Mathf.Abs(transform.position.x - (currentSegment.StartPos.position.x + (CurrentDirectionIndex * DirectionOffect))) >= 0.13f)
        {
            if (transform.position.x > currentSegment.StartPos.position.x + (CurrentDirectionIndex * DirectionOffect))
            {
                
                CarVelocity = new Vector3(-SwerveShapness, CarVelocity.y, CarVelocity.z);
            }
            else if (transform.position.x < currentSegment.StartPos.position.x + (CurrentDirectionIndex * DirectionOffect))
            {
                CarVelocity = new Vector3(SwerveShapness, CarVelocity.y, CarVelocity.z);
            }



        }


        else
        {

            // Inside the dead zone, sideways motion stops, which keeps the car from jittering
            // around the lane centre.
            CarVelocity = new Vector3(0, CarVelocity.y, CarVelocity.z);

        }





        // Translate moves in the car's local space.
        transform.Translate(CarVelocity * Time.deltaTime);



        // Height is capped at 4.2.
        transform.position = new Vector3(transform.position.x, transform.position.y > 4.2f ? 4.2f : transform.position.y, transform.position.z);



        if (camera != null)
        {

            camera.transform.position = new Vector3(camera.transform.position.x, camera.transform.position.y, transform.position.z - m_OffsetWithTarget);
        }



    }





    internal void OnCarEnterSegment(Segment targetSegment,Segment previousSegment)



    {


        // A positive delta means the new segment is higher than the previous one.
        int characterDelta = targetSegment.Height - previousSegment.Height;






        // Driving into a higher segment without jumping, while inside its width, is a crash.
        if((characterDelta > 0) && (!IsJump)&& targetSegment.WidthAmout/2 >= Mathf.Abs(CurrentDirectionIndex))
        {

            Debug.LogWarning("hit somethuing");


            GameManager.Instance.Running = false;
            HitSomething = true;

            CarHitSomething();

        }



        if ((characterDelta > 0) && (targetSegment.WidthAmout / 2 >= Mathf.Abs(CurrentDirectionIndex))&& (IsJump))
        {


            CurrentCharacterHeight = characterDelta;



        }



        currentSegment = targetSegment;



        // A segment is flagged when the car arrives on it mid-jump and it is not lower than the
        // one left.
        if(IsJump && previousSegment.Height <= targetSegment.Height)
        {

             currentSegment.IsJump = true;


        }


    }





    public void OnCarOutSegment(Segment currentSegment, Segment previousSegment)



    {



        // If the car's lane lies outside the segment's half-width, it is only safe while jumping.
        if ((Mathf.Abs(CurrentDirectionIndex) > currentSegment.WidthAmout / 2))



        {
            Debug.Log("Hit something");



            if (!IsJump )



            {

                GameManager.Instance.Running = false;

                HitSomething = true;



                CarHitSomething();



            }



        }



        // Dropping to a lower segment resets the recorded character height.
        if ((currentSegment.Height - previousSegment.Height) < 0)

        {



            this.CurrentCharacterHeight = 0;



        }



    }





    public void OnCarTransitionSegment(Segment currentSegment, Segment previousSegment)



    {

        int deltaHeight = currentSegment.Height - previousSegment.Height;



        // The segment's top surface. The car may sit up to 0.3 below it before counting as hitting
        // its side.
        float targetHeight = currentSegment.StartPos.position.y + currentSegment.Height;



        if (transform.position.y < targetHeight - 0.3f && (!IsJump) && (currentSegment.WidthAmout / 2 >= Mathf.Abs(CurrentDirectionIndex)))



        {


            Debug.LogWarning("hit somethuing");





            GameManager.Instance.Running = false;

            HitSomething = true;



            CarHitSomething();



        }



        if (IsJump && (deltaHeight > 0))



        {



            this.CurrentCharacterHeight = currentSegment.Height;



        }



    }



    public void OnCarHitSomething()



    {



        // Any running crash routine is stopped first, so only one ever runs at a time.
        if (m_HitSomethingRoutine != null) StopCoroutine(m_HitSomethingRoutine);

        m_HitSomethingRoutine = HitSomethingHandle();

        StartCoroutine(m_HitSomethingRoutine);



    }





    IEnumerator HitSomethingHandle()



    {


        if (HitVFX != null)
        {

            // The effect spawns slightly above and ahead of the car and is destroyed after 2
            // seconds.
            Destroy(Instantiate(this.HitVFX, transform.position + new Vector3(0, 0.5f, 1.5f), Quaternion.identity), 2f);
        }



        CarPrefab.gameObject.SetActive(false);

        GameManager.Instance.Running = false;


        // The car stays hidden and paused for 1.5 seconds before lives are checked.
        yield return new WaitForSeconds(1.5f);









        HitSomething = false;





        // CarHitSomething has already spent a life by this point. Starting from 3, successive
        // crashes leave 2, 1 and then 0, which triggers game over.
        if (this.CarStats.currentLife > 0)
        {



            GameManager.Instance.Running = true;



        }



        else if (this.CarStats.currentLife == 0)
        {

            StopAllCoroutines();

            FindObjectOfType<ObjectiveManager>().SaveData();
            Debug.LogError("GameOver!!!!");
            GameManager.Instance.GameOver();

            


            StopCoroutine(HitSomethingHandle());


        }



        CurrentDirectionIndex = 0;



        IsJump = false;



        CarPrefab.gameObject.SetActive(true);





        if (m_InvincibleRoutine != null) StopCoroutine(m_InvincibleRoutine);

        m_InvincibleRoutine = InvincibleHandle();

        StartCoroutine(m_InvincibleRoutine);





        // The car respawns 4 units ahead of the start of the first living segment, on its top
        // surface, shielded for InvincibleTime.
        Segment currentSegment = RoadManager.Instance.livingSegments[0];





        this.CurrentCharacterHeight = currentSegment.Height;





        Vector3 carPosition = new Vector3(currentSegment.StartPos.transform.position.x, currentSegment.StartPos.transform.position.y + currentSegment.Height, currentSegment.StartPos.transform.position.z + 4f);





        transform.position = carPosition;







    }



    IEnumerator InvincibleHandle()



    {

        Invincible = true;



        ShieldPrefab.SetActive(true);



        yield return new WaitForSeconds(InvincibleTime);



        Invincible = false;



        ShieldPrefab.SetActive(false);



    }



    void OnTriggerStay(Collider other)

    {

        // Touching a trigger on the Ground layer also counts as grounded.
        if(other.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {

            IsGround = true;

        }

    }

    void OnTriggerEnter(Collider other)



    {



        // While the shield is up, obstacle triggers are ignored.
        if (Invincible) return;





        if (other.tag == "Obstacle")



        {

            Debug.LogError("gashglarg");



            GameManager.Instance.Running = false;



            HitSomething = true;





            CarHitSomething();



        }





    }



    private void OnDrawGizmos()

    {

        Gizmos.color = Color.red;

        // Draws a one-unit red line along the car's down direction in the Scene view.
        Gizmos.DrawLine(transform.position, transform.position + (-transform.up));

    }





    public void CarHitSomething()



    {

        Debug.LogError("fhsiuhfuisbgk");



        // A life is only spent if at least one remains, so life never goes below 0 and the event
        // does not fire at 0.
        if (this.CarStats.currentLife - 1f >= 0)

        {



            this.CarStats.currentLife -= 1f;



            OnHitSomething?.Invoke();



        }

    }

}
