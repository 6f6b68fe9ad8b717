/*
 * Drives an on-screen cursor from a Moga controller. Each frame it moves the object by the
 * player-one stick, keeps it inside the main camera's orthographic view, and turns the A and B
 * buttons into static pressed, held and released flags that any script can read. The child
 * renderer is shown only while a controller manager has been found and the controller reports
 * connected. Until the manager object exists, Update keeps looking for it by name.
 */
using UnityEngine;

public class MogaCursorScript : MonoBehaviour
{
    /// <summary>
    /// Renderer of the first child, switched on and off to show or hide the cursor.
    /// </summary>
    private Renderer childRenderer;
    private Moga_ControllerManager mControllerManager;

    /// <summary>
    /// Static so other scripts can read them without a reference. After each connected Update, at
    /// most one of the three A flags is true, and likewise for the three B flags.
    /// </summary>
    public static bool simulateMouseButtonDown;
    public static bool simulateMouseButton;
    public static bool simulateMouseButtonUp = false;

    public static bool simulateEscape;
    public static bool simulateEscapeUp;
    public static bool simulateEscapeDown;

    float deltaX;
    float deltaY;
    // Use this for initialization
    void Awake()
    {
        // Needs the cursor to have at least one child carrying a Renderer, or the Update calls
        // that toggle it fail.
        childRenderer = transform.GetChild(0).GetComponent<Renderer>();
    }

    void Start()
    {
        // The manager may not exist yet at Start; Update repeats this search each frame until it
        // succeeds.
        if (GameObject.Find("MogaControllerManager(Clone)") != null)
        {
            mControllerManager = GameObject.Find("MogaControllerManager(Clone)").GetComponent<Moga_ControllerManager>();
        }
    }

    void Update()
    {
        if (mControllerManager != null)
        {
            if (Moga_Input.isConnected)
            {
                childRenderer.enabled = true;
                // Dividing by 8 sets the step size, so an axis value of 1 moves the cursor 0.125
                // units this frame. The vertical reading is negated before use.
                float axesX = Moga_Input.GetAxis(mControllerManager.p1AxisHorizontal) / 8;
                float axesY = -Moga_Input.GetAxis(mControllerManager.p1AxisVertical) / 8;

                // A
                if (Moga_Input.GetKeyDown(mControllerManager.p1ButtonA))
                {
                    simulateMouseButton = simulateMouseButtonUp = false;
                    simulateMouseButtonDown = true;
                }
                else if (Moga_Input.GetKeyUp(mControllerManager.p1ButtonA))
                {
                    simulateMouseButton = simulateMouseButtonDown = false;
                    simulateMouseButtonUp = true;
                }
                else if (Moga_Input.GetKey(mControllerManager.p1ButtonA))
                {
                    simulateMouseButtonUp = simulateMouseButtonDown = false;
                    simulateMouseButton = true;
                }
                else
                {
                    simulateMouseButton = simulateMouseButtonDown = false;
                    simulateMouseButtonUp = false;
                }


                // B
                if (Moga_Input.GetKeyDown(mControllerManager.p1ButtonB))
                {
                    simulateEscape = simulateEscapeUp = false;
                    simulateEscapeDown = true;
                }
                else if (Moga_Input.GetKeyUp(mControllerManager.p1ButtonB))
                {
                    simulateEscape = simulateEscapeDown = false;
                    simulateEscapeUp = true;
                }
                else if (Moga_Input.GetKey(mControllerManager.p1ButtonB))
                {
                    simulateEscapeUp = simulateEscapeDown = false;
                    simulateEscape = true;
                }
                else
                {
                    simulateEscape = simulateEscapeDown = false;
                    simulateEscapeUp = false;
                }
        
                // Clips the step so x stays within plus or minus orthographicSize times aspect,
                // the half-width of the main camera's view. With size 5 and aspect 1.6 the limit
                // is 8; at x 7.95 a step of 0.125 would reach 8.075, so the step becomes 0.05.
                if (axesX > 0)
                {
                    if (transform.localPosition.x + axesX > Camera.main.orthographicSize * Camera.main.aspect)
                    {
                        axesX = Camera.main.orthographicSize * Camera.main.aspect - transform.localPosition.x;
                    }
                }
                else
                {
                    if (transform.localPosition.x + axesX < -(Camera.main.orthographicSize * Camera.main.aspect))
                    {
                        axesX = -(Camera.main.orthographicSize * Camera.main.aspect) - transform.localPosition.x;
                    }
                }
                
                // The vertical limit is orthographicSize alone, the half-height of the view.
                if (axesY > 0)
                {
                    if (transform.localPosition.y + axesY > Camera.main.orthographicSize)
                    {
                        axesY = Camera.main.orthographicSize - transform.localPosition.y;
                    }
                }
                else
                {
                    if (transform.localPosition.y + axesY < -Camera.main.orthographicSize)
                    {
                        axesY = -Camera.main.orthographicSize - transform.localPosition.y;
                    }
                }
                // Both steps have already been clipped, so the move cannot carry localPosition
                // past the limits checked above.
                transform.Translate(axesX, axesY, 0);
            }
            else
            {
                childRenderer.enabled = false;
            }
        }
        else
        {
            // While the manager is missing, the cursor stays hidden and GameObject.Find runs again
            // every frame.
            childRenderer.enabled = false;

            if (GameObject.Find("MogaControllerManager(Clone)") != null)
            {
                mControllerManager = GameObject.Find("MogaControllerManager(Clone)").GetComponent<Moga_ControllerManager>();
            }
        }
    }
}
