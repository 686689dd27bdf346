/*
 * Lets one pointer at a time drag a shot pointer across the screen and turns a player hand to
 * follow it. A press records the pointer ID, the pointer's screen position and the shot pointer's
 * position. Each frame while dragging, Update moves the shot pointer by the scaled pointer
 * movement since the press, clamps it to the screen and sets the hand's yaw from its horizontal
 * place. Only the release of the same pointer ID ends the drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ShotVirtualJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
	   /// <summary>
	   /// These multiply pointer movement into shot pointer movement, so a value of 2 moves the
	   /// shot pointer twice as far as the finger.
	   /// </summary>
	   [Header("Ketapel Pointer")]
	  [SerializeField] private float _HorzPointerSensitivity = 2;
		[SerializeField] private float _VertPointerSensitivity = 2;
    [SerializeField] private float _ShotSpeed = 5;

		private Vector3 m_PointerInitialPosition;
		private Vector2 TouchStartPosition;
		private bool m_Dragging;

		/// <summary>
		/// -1 means no pointer owns the drag. Otherwise it holds the owning pointer's ID.
		/// </summary>
		private int m_DragID = -1;
		
		void Start()
		{
			m_Dragging = false;
			m_DragID = -1;
		}

		void Update()
		{
			if (m_Dragging)
			{
				// Reads Input.mousePosition each frame, not the press event. For example, with a
				// start x of 100, the mouse moved 30 to the right and a sensitivity of 2, x
				// becomes 160, which is then clamped to 0 to Screen.width.
				GlobalGameVariables.m_GameController.m_ShotPointer.transform.position = new Vector3(Mathf.Clamp(m_PointerInitialPosition.x +
																												 (Input.mousePosition.x -
																												  TouchStartPosition.x) *
																												 _HorzPointerSensitivity, 0, Screen.width),
                                                                                                    Mathf.Clamp(m_PointerInitialPosition.y +
                                                                                                                (Input.mousePosition.y -
                                                                                                                 TouchStartPosition.y) *
                                                                                                                _VertPointerSensitivity, 0, Screen.height),
                                                                                                    0);								

				// Yaw is the pointer's offset from screen centre as a fraction of half the width,
				// times the camera's field of view. With width 1000, x 750 and a field of view of
				// 60, the yaw is 30 degrees. The x and z angles are kept.
				GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localEulerAngles = new Vector3(GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localEulerAngles.x,
				                                                                                                 (GlobalGameVariables.m_GameController.m_ShotPointer.transform.position.x - Screen.width /2) / (Screen.width/2) * Camera.main.fieldOfView,
				                                                                                                 GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localEulerAngles.z);
			}
		}
		
		public void OnPointerUp(PointerEventData eventData)
		{
			if (eventData.pointerId == m_DragID)
			{
				m_DragID = -1;
				m_Dragging = false;
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			// Presses are ignored while another pointer owns the drag.
			if(m_DragID == -1)
			{
				m_DragID = eventData.pointerId;
				m_Dragging = true;
				m_PointerInitialPosition = GlobalGameVariables.m_GameController.m_ShotPointer.transform.position;
				TouchStartPosition = eventData.position;
			}
		}
	}
