/*
 * Turns primary mouse-button drags into swipe and click events. Update polls the button every
 * frame: a press records the start position and arms detection. While the button is held and the
 * pointer has moved more than 20 pixels, the direction is decided from the drag angle, one static
 * event is raised, and detection is disarmed until the next press. On release, a click is raised
 * if start and end lie close together in world space. Because the events are static, subscribers
 * hear every Swipe instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Swipe : MonoBehaviour {
    public delegate void DoSwipe();

    public static event DoSwipe OnSwipeUp;
    public static event DoSwipe OnSwipeDown;
    public static event DoSwipe OnSwipeLeft;
    public static event DoSwipe OnSwipeRight;
    public static event DoSwipe OnSwipeClick;

    private Vector2 startPos;
    /// <summary>
    /// Set on press and cleared after the first swipe or on release, so one press produces at most
    /// one swipe.
    /// </summary>
    private bool activeInput;

    void Start ()
    {

    }

    // Update is called once per frame
    void Update()
    {
        DirectionAngleInput();

    }

    private void DirectionAngleInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startPos = Input.mousePosition;
            activeInput = true;
        }
        if (Input.GetMouseButton(0) && activeInput)
        {
            // GetAngle is signed by both axes. With a leftward drag dx is negative, so a drag that
            // goes up and to the left gives a negative angle; that is why the left branch below
            // maps angle >= 45 to Down and <= -45 to Up.
            float angle = GetAngle(startPos, Input.mousePosition);

            // The horizontal test comes first, so the vertical branches run only while the x
            // movement stays within 20 pixels.
            if (Input.mousePosition.x - startPos.x > 20)
            {
                if (angle < 45 && angle > -45)
                {
                    Right();
                    activeInput = false;
                }
                else if (angle >= 45)
                {
                    Up();
                    activeInput = false;
                }
                else if (angle <= -45)
                {
                    Down();
                    activeInput = false;
                }
            }
            else if (Input.mousePosition.x - startPos.x < -20)
            {
                if (angle < 45 && angle > -45)
                {
                    Left();
                    activeInput = false;

                }
                else if (angle >= 45)
                {
                    Down();
                    activeInput = false;
                }
                else if (angle <= -45)
                {
                    Up();
                    activeInput = false;
                }
            }
            else if (Input.mousePosition.y - startPos.y > 20)
            {
                if (Input.mousePosition.x - startPos.x >= 0)
                {
                    if (angle > 45 && angle <= 90)
                    {
                        Up();
                        activeInput = false;
                    }
                    else if (angle <= 45 && angle >= -45)
                    {
                        Right();
                        activeInput = false;
                    }
                }
                else if (Input.mousePosition.x - startPos.x < 0)
                {
                    // Example: a drag of (-5, +30) gives atan(30 / -5), about -80.5 degrees, which
                    // lands here as Up.
                    if (angle < -45 && angle >= -89)
                    {
                        Up();
                        activeInput = false;
                    }
                    else if (angle >= -45)
                    {
                        Left();
                        activeInput = false;
                    }
                }

            }
            else if (Input.mousePosition.y - startPos.y < -20)
            {
                if (Input.mousePosition.x - startPos.x >= 0)
                {
                    if (angle >= -90 && angle < -45)
                    {
                        Down();
                        activeInput = false;
                    }
                    else if (angle >= -45)
                    {
                        Right();
                        activeInput = false;
                    }
                }
                else if (Input.mousePosition.x - startPos.x < 0)
                {
                    // Example: a drag of (-5, -30) gives atan(6), about 80.5 degrees, which lands
                    // here as Down.
                    if (angle > 45 && angle < 89)
                    {
                        Down();
                        activeInput = false;
                    }
                    else if (angle <= 45)
                    {
                        Left();
                        activeInput = false;
                    }
                }
            }
        }
        //CLICK
        if (Input.GetMouseButtonUp(0))
        {
            activeInput = false;
            // The click test measures in world units from the main camera, not pixels, so the 0.5
            // threshold depends on the camera setup. A release still counts as a click after a
            // swipe if the pointer came back near its start.
            Vector2 _startPos = Camera.main.ScreenToWorldPoint(startPos);
            Vector2 _endpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Vector2.Distance(_startPos,_endpos)<0.5f)
            {
                Click();
            }
        }
        
    }

    /// <summary>
    /// Returns atan(dy/dx) in degrees, so the result lies in [-90, 90] and cannot tell left from
    /// right; callers check the x difference themselves. A purely vertical drag divides by zero and
    /// gives +90 or -90, and from == to gives NaN.
    /// </summary>
    public static float GetAngle(Vector3 from, Vector3 to)
    {
        Vector3 v3 = Vector3.zero;
        v3.x = to.x;
        v3.y = from.y;

        float h = (to.y - v3.y);
        float d = (v3.x - from.x);

        return RadToDegree(Mathf.Atan(h / d));

    }

    public static float RadToDegree(float radians)
    {
        return 180 * radians / Mathf.PI;

    }

    /// <summary>
    /// Each raiser invokes its static event only when something is subscribed.
    /// </summary>
    private void Right()
    {
        if (OnSwipeRight != null)
        {
            OnSwipeRight();
        }
    }
    private void Left()
    {
        if (OnSwipeLeft != null)
        {
            OnSwipeLeft();
        }
    }
    private void Up()
    {
        if (OnSwipeUp != null)
        {
            OnSwipeUp();
        }
    }
    private void Down()
    {
        if (OnSwipeDown != null)
        {
            OnSwipeDown();
        }
    }
    private void Click()
    {
        if (OnSwipeClick != null)
        {
            OnSwipeClick();
        }
    }
}
