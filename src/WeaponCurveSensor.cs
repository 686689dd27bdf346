/*
 * Turns one pointer drag on a UI element into aiming or throwing input. OnPointerDown claims the
 * first pointer and records where it started and where the shot pointer was. OnDrag acts only for
 * that pointer and follows the current weapon's control mode. In shot mode it moves the shot
 * pointer and turns the player's hand to follow it. In throw mode it pushes the last thrown
 * object. OnPointerUp releases the claim so a new touch can start a drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WeaponCurveSensor : MonoBehaviour , IPointerDownHandler, IPointerUpHandler, IDragHandler{

	[Header("Ketapel Pointer")]
	[SerializeField] float _HorzPointerSensitivity = 2.0f;
	[SerializeField] float _VertPointerSensitivity = 2.0f;
	[SerializeField] float _ShotSpeed = 5.0f;
	Vector3 m_PointerInitialPosition;

	[Header("Curve Actuator")]
	public float m_HorzPower = 0.3f;
	public float m_VertPower = 0.1f;


	/// <summary>
	/// -1 means no pointer owns the drag; other touches are ignored until the owner lifts.
	/// </summary>
	int m_DragID = -1;//  Drag ID
	Vector2 TouchStartPosition;//   Start position target
	bool m_Dragging = false;

	void Start() {
		m_Dragging = false;
		m_DragID = -1;
	}

   	void Update() {}
   
	
	#region ===ANDROID DRAG
	void IDragHandler.OnDrag(PointerEventData eventData){
		if (eventData.pointerId == m_DragID) {
			if (GlobalGameVariables.m_GameController.CurrentWeaponIconScript!=null) {
				switch (GlobalGameVariables.m_GameController.CurrentWeaponIconScript.m_WeaponControlMode) {
					case WeaponScript.WeaponControlMode.wcmShot:
						// The pointer moves from its recorded position by the drag delta, scaled
						// per axis and clamped to the screen. Example: start x 500, drag +100 px,
						// sensitivity 2 gives x 700.
						GlobalGameVariables.m_GameController.m_ShotPointer.transform.position = 
							new Vector3( Mathf.Clamp(m_PointerInitialPosition.x + (eventData.position.x - TouchStartPosition.x) * _HorzPointerSensitivity,0,Screen.width), 
							Mathf.Clamp(m_PointerInitialPosition.y + (eventData.position.y - TouchStartPosition.y) * _VertPointerSensitivity,0,Screen.height), 
							0.0f);

						// Maps pointer x to a yaw angle: the screen centre gives 0, the right edge
						// gives the camera's field of view, and the left edge gives its negative.
						// Screen.width/2 is integer division.
						GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localEulerAngles = new Vector3 (GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localEulerAngles.x,
							(GlobalGameVariables.m_GameController.m_ShotPointer.transform.position.x - Screen.width/2)/(Screen.width/2) * Camera.main.fieldOfView,
							GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localEulerAngles.z);
						break;
					case WeaponScript.WeaponControlMode.wcmThrow:
						if (GlobalGameVariables.m_GameController.LastThrowingObjectScript != null) {
							// The force is the drag delta along the camera's right and up axes,
							// scaled by m_HorzPower and m_VertPower. The weapon applies it only
							// while it can still be dragged.
							GlobalGameVariables.m_GameController.LastThrowingObjectScript.DragWeapon (
								GlobalGameVariables.m_MainGameController.m_MainCamera.transform.right * (eventData.position.x - TouchStartPosition.x) * m_HorzPower +
								GlobalGameVariables.m_MainGameController.m_MainCamera.transform.up * (eventData.position.y - TouchStartPosition.y) * m_VertPower);
						}
						break;
					case WeaponScript.WeaponControlMode.wcmJoystick:

						break;
					case WeaponScript.WeaponControlMode.wcmIsBullet:
						break;
				}
			}
		}	
	}
	#endregion

	#region === ANDROID DRAG END
	void IPointerUpHandler.OnPointerUp (PointerEventData eventData){
		if (eventData.pointerId == m_DragID ) {
			m_DragID = -1;
			m_Dragging = false;
		}
	}
	#endregion

	#region === ANDROID DRAG START
	void IPointerDownHandler.OnPointerDown (PointerEventData eventData){
		if (m_DragID == -1) {
			m_DragID = eventData.pointerId;
			m_Dragging = true;
			m_PointerInitialPosition = GlobalGameVariables.m_GameController.m_ShotPointer.transform.position;
			TouchStartPosition = eventData.position;
		}	
	}
	#endregion
}
