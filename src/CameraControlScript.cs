/*
 * Rotates the main camera by dragging. Pointer-down records the start position and the camera's
 * angles. While dragging, each frame sets the angles from the offset between that start and the
 * current pointer. The horizontal velocity is smoothed during the drag. After release, that
 * velocity keeps yawing the camera and decays until its sign no longer matches the last drag
 * direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraControlScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    [Header("Camera")]
    public float VertSensitivity = 0.1f;
    public float HorzSensitivity = 0.1f;
    public float HorzInertiaSensitivity = 0.1f;
    public float m_DecelerationRate = 0.135f;

    bool mDragging;
    int m_Id;


    // camera rotation
    Quaternion OriginalCameraRotation;
    Vector3 TargetCameraRotation;
    Vector3 OriginalViewFinderPivotRotation;
    Vector3 TouchStartPosition;
    Quaternion toRotation;
    float CameraRotationTime;
    bool RotateCamera;
    SpriteRenderer m_GunAimRenderer;
    Vector2 m_Velocity;
    Vector3 m_PrevPosition;
    bool m_DragToRight;
	
	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update()
    {
        if (mDragging)
        {
            Vector3 inputPosition;

            // Uses the touch whose finger id is the pointer id; otherwise falls back to the mouse
            // position.
            inputPosition = Input.mousePosition;
            foreach (Touch touch in Input.touches) if (touch.fingerId == m_Id) inputPosition = touch.position;


            // The pixel offset times sensitivity, divided by 5; with 0.1, a 100-pixel drag turns 2
            // degrees.
            float horzFactor = (inputPosition.x - TouchStartPosition.x) * HorzSensitivity / 5f;
            float vertFactor = (inputPosition.y - TouchStartPosition.y) * VertSensitivity / 5f;

            Vector3 newRotation = GlobalGameVariables.m_MainGameController.m_MainCamera.transform.localEulerAngles;
            newRotation.y = OriginalViewFinderPivotRotation.y + horzFactor;
            newRotation.x = OriginalViewFinderPivotRotation.x - vertFactor;

            GlobalGameVariables.m_MainGameController.m_MainCamera.transform.localEulerAngles = newRotation;
            
            // Less than 0.1 pixel of horizontal movement in a frame zeroes the velocity, so a
            // finger held still leaves no glide on release.
            if (Mathf.Abs(inputPosition.x - m_PrevPosition.x) < 0.1f)
            {
                m_Velocity = Vector2.zero;
            }
            else
            {
                // Eases toward this frame's pointer speed in pixels per second, by a fraction
                // deltaTime times HorzInertiaSensitivity.
                m_Velocity = Vector2.Lerp(m_Velocity, (inputPosition - m_PrevPosition) / Time.deltaTime, Time.deltaTime * HorzInertiaSensitivity);
                
            }

            m_PrevPosition = inputPosition;
            m_DragToRight = m_Velocity.x > 0 ? true : false;
        }
        else if (m_Velocity.x != 0)
        {
            // The decay rate is applied per second regardless of frame rate; with 0.135, a speed
            // of 100 falls to about 13.5 after one second.
            m_Velocity.x = m_Velocity.x * Mathf.Pow(m_DecelerationRate, Time.deltaTime);

            // The glide goes on only while the velocity keeps the direction of the last drag;
            // otherwise it is zeroed.
            if ((m_DragToRight && m_Velocity.x > 0) || (!m_DragToRight && m_Velocity.x < 0))
            {
                Vector3 newR = GlobalGameVariables.m_MainGameController.m_MainCamera.transform.localEulerAngles;
                newR.y += m_Velocity.x * Time.deltaTime;
                GlobalGameVariables.m_MainGameController.m_MainCamera.transform.localEulerAngles = newR;
            }
            else
            {
                m_Velocity = Vector2.zero;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        mDragging = true;
        m_Id = eventData.pointerId;
        TouchStartPosition = eventData.position;

        m_PrevPosition = TouchStartPosition;

        OriginalViewFinderPivotRotation = GlobalGameVariables.m_MainGameController.m_MainCamera.transform.localEulerAngles;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        mDragging = false;
        m_Id = -1;
    }
}
