/*
 * Lets the car hover. While airborne with jump held and fuel left, it pushes CarVelocity upward
 * and drains m_CurrentFillRatio. After RefillDelay without use, the fuel refills, faster on the
 * ground. The fill value is kept between 0 and 1 for the UI gauge.
 */
using UnityEngine;

public class Jetpack : MonoBehaviour
{
    public float JetpackAccleration = 9f;
    public ParticleSystem[] jetpackVFXPrefabs;


    [Header("Duration")]

    public float ConsumeDuration = 1.5f;
    public float RefillDelay = 1f;
    public float RefillInGroundDuration = 1f;
    public float RefillInAirDuration = 2f;


    public float CarDownwardVelocityCancelFactor = 1f;

    private Car m_CarController;
    private CarInputHandler m_CarInputHandler;

    public bool IsPlayerInGround()
    {

        return m_CarController.IsGround;
    }


    public bool JetpackInUsed
    {
        get
        {
            return isJetpackInUsed;
        }
    }
    bool isJetpackInUsed;
    bool m_JetpackCanUsed;
    public float m_CurrentFillRatio { get; set; }
    private void Start()
    {
        this.m_CarController = FindObjectOfType<Car>();
        m_CarInputHandler = FindObjectOfType<CarInputHandler>();

        m_CurrentFillRatio = 1;
    }

    float m_LastUsedTime;

    private void Update()
    {
        Mathf.Clamp01(m_CurrentFillRatio);

        if (IsPlayerInGround())
        {
            m_JetpackCanUsed = false;
        }

        if (!IsPlayerInGround())
        {
            m_JetpackCanUsed = true;
        }



        // Usable only while airborne, with jump held and fuel above zero.
        isJetpackInUsed = m_JetpackCanUsed && m_CarInputHandler.GetCarJumpInputHeld() && m_CurrentFillRatio > 0f;

        // Handle applying jetpack force


        if (isJetpackInUsed)
        {
            m_LastUsedTime = Time.time;

            float upAccel = JetpackAccleration;

            // Gravity is added on top, so the net upward acceleration equals JetpackAccleration.
            upAccel += m_CarController.gravityForce;

            if (m_CarController.CarVelocity.y < 0)
            {
                // Add extra accel to cancel out down velocity
                upAccel += -m_CarController.CarVelocity.y / Time.deltaTime * CarDownwardVelocityCancelFactor;
            }

            // Height is capped at 5 before the thrust is applied.
            m_CarController.transform.position = new Vector3(m_CarController.transform.position.x, m_CarController.transform.position.y > 5f ? 5f : m_CarController.transform.position.y , m_CarController.transform.position.z);
            m_CarController.CarVelocity += Vector3.up * upAccel * Time.deltaTime;
            // A full tank lasts ConsumeDuration seconds: 1.5 by default.
            m_CurrentFillRatio -= (1 / ConsumeDuration) * Time.deltaTime;

        }

        // Handle jetpack vfx
        if (jetpackVFXPrefabs != null)
        {
            for (int i = 0; i < jetpackVFXPrefabs.Length; i++)
            {
                ParticleSystem.EmissionModule emissionModule = jetpackVFXPrefabs[i].emission;
                emissionModule.enabled = isJetpackInUsed;
            }
        }



        // Refilling waits until RefillDelay seconds after the last use. From empty, it takes
        // RefillInGroundDuration on the ground or RefillInAirDuration in the air.
        if (m_LastUsedTime + RefillDelay < Time.time && IsPlayerInGround())
        {



            m_CurrentFillRatio += (1 / RefillInGroundDuration) * Time.deltaTime;

            Mathf.Clamp01(m_CurrentFillRatio);
        }




        if (m_LastUsedTime + RefillDelay < Time.time && !IsPlayerInGround())

        {

            m_CurrentFillRatio += (1 / RefillInAirDuration) * Time.deltaTime;



            Mathf.Clamp01(m_CurrentFillRatio);



        }


        // Clamps to 0 to 1 after drain and refill.
        m_CurrentFillRatio = Mathf.Clamp01(m_CurrentFillRatio);



    }

}
