/*
 * Turns arrow keys, the space bar and single-finger swipes into lane, jump and hold input for Car
 * and Jetpack. The two swipe readers share isWipping and m_StartTouch. Whichever reader sees a
 * long enough swipe first clears isWipping, so one swipe yields a single lane change or a single
 * jump.
 */
using UnityEngine;



public class CarInputHandler : Singleton<CarInputHandler>


{
    /// <summary>
    /// After a swipe jump, a held touch counts as jump-held only once this many seconds have
    /// passed, so the swipe that jumped does not also trigger the hold.
    /// </summary>
    public float touchThreshold = 0.2f;

      bool isWipping;
      Vector2 m_StartTouch;
    float m_LastSwipeJumpTime;
    private void Start()

    {






    }







    private void Update()

    {





    }



    /// <summary>
    /// Returns +1, -1 or 0. Arrow keys fire once per press.
    /// </summary>
    public int GetCarTargetDirectionIndex()

    {

        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.LeftArrow))



        {

            if (Input.GetKey(KeyCode.RightArrow))



            {

 

                return 1;



            }



            if (Input.GetKey(KeyCode.LeftArrow))



            {

     

                return -1;





            }

        }

        else if(Input.touchCount > 0)
        {
            Vector2 diffVector = Input.GetTouch(0).position - m_StartTouch;

             // Both axes are divided by screen width so the thresholds scale with the device. On a
             // 1080-wide screen, a 20-pixel rightward swipe gives 0.0185, which is above 0.01 and
             // returns +1.
             diffVector = new Vector2(diffVector.x / Screen.width, diffVector.y / Screen.width);




            if (diffVector.magnitude > 0.01f   && isWipping)
            {

                Debug.Log("index0");
                // A swipe is horizontal only when x beats y by more than 0.01.
                if (Mathf.Abs(diffVector.x) > Mathf.Abs(diffVector.y) + 0.01f)
                {
                    Debug.Log("index1" + Mathf.Abs(diffVector.x));
                    if(diffVector.x > 0)
                    {
                        Debug.Log("index2");
                        isWipping = false;
                        return 1;
                    }
                    else
                    {

                        isWipping = false;
                        
                        return -1;
                    }
                }
            }











            // A new swipe starts only on a Began phase while no swipe is active.
            if (Input.GetTouch(0).phase == TouchPhase.Began  && !isWipping   )
            {
                isWipping = true;
                m_StartTouch = Input.GetTouch(0).position;
            }

            if(Input.GetTouch(0).phase == TouchPhase.Ended)
            {

                isWipping = false;
            }
        }

        return 0;
    }



    internal bool GetCarJumpInputHeld()



    {

        // A touch still on screen counts as held, but only after touchThreshold has passed since
        // the last swipe jump.
        if((Time.time - m_LastSwipeJumpTime) > touchThreshold && (Input.touchCount > 0))
        {


            if ((Input.GetTouch(0).phase == TouchPhase.Stationary) ||(Input.GetTouch(0).phase == TouchPhase.Moved) )
            {
                Debug.Log("JumpINg11111");
                return true;



            }
        }





        return Input.GetKey(KeyCode.Space);







    }



    internal bool GetCarJumpInputDown()



    {



        return Input.GetKeyDown(KeyCode.Space);


    }



    /// <summary>
    /// Returns true on an up-arrow press or an upward swipe that dominates horizontally. A downward
    /// swipe ends the swipe and returns false.
    /// </summary>
    public bool GetCarWhetherJump()
    {





        if (Input.GetKeyDown(KeyCode.UpArrow))

        {





            if (Input.GetKeyDown(KeyCode.UpArrow))

            {
                return true;
            }

        }

        else if (Input.touchCount > 0)
        {
            Vector2 diffVector = Input.GetTouch(0).position - m_StartTouch;

            diffVector = new Vector2(diffVector.x / Screen.width, diffVector.y / Screen.width);




            if (diffVector.magnitude > 0.01f && isWipping)
            {


                if(Mathf.Abs(diffVector.y) > Mathf.Abs(diffVector.x))
                {
                    if(diffVector.y > 0)
                    {
                        isWipping = false;

                        // This timestamp delays GetCarJumpInputHeld.
                        m_LastSwipeJumpTime = Time.time;

                        return true;
                    }

                    else
                    {


                        isWipping = false;

                        return false;

                    }
                }
            }











            if (Input.GetTouch(0).phase == TouchPhase.Began && !isWipping)
            {
                isWipping = true;
                m_StartTouch = Input.GetTouch(0).position;
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {

                isWipping = false;
            }

        }


        return false;

    }

}
