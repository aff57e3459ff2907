/*
 * Keeps the camera trailing its target along z only: the start offset is captured once, and each
 * physics step eases the camera toward the target's z while leaving its x and y unchanged.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{

    public Transform FollowTarget;


    public float FollowSpeed = 10f;

    private Vector3 m_OffsetWithTarget;

    private Vector3 m_LastPosition;



    // Start is called before the first frame update
    void Start()

    {


        // The offset is fixed at start, so the target must already be assigned and placed when the
        // scene begins.
        this.m_OffsetWithTarget = FollowTarget.position - this.transform.position;




    }

    void FixedUpdate()


    {

        if(FollowTarget == null)
        {
            return;
        }

        // The target position minus the offset is where the camera sat relative to it at start.
        Vector3 movement = FollowTarget.position - m_OffsetWithTarget;

        movement.y = this.transform.position.y;

        movement.x = this.transform.position.x;

        // The factor FollowSpeed * deltaTime is a fraction of the remaining gap: 10 * 0.02 covers
        // 20% of it per step.
        this.transform.position = Vector3.Lerp(transform.position, movement, FollowSpeed * Time.deltaTime);

    }
}
