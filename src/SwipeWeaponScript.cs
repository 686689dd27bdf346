/*
 * Turns a swipe into a weapon throw. A press records where and when it started. The throw is sent
 * with start and end positions and times, either on release or during a drag once more than one
 * second has passed. Clearing the dragging flag makes each press throw at most once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SwipeWeaponScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	private Vector2 TouchStartPosition;
	private float m_StartTouchTime;
	private bool m_Dragging;

	private int m_Id = -1;

	void Start()
	{
		m_Dragging = false;
	}

	void Update()
	{
	}

	public void OnDrag(PointerEventData eventData)
	{
		// A held drag throws by itself after one second instead of waiting for release.
		if (m_Dragging && Time.time - m_StartTouchTime >1.0f)
		{
			m_Dragging = false;
			GlobalGameVariables.m_GameController.ThrowWeapon(TouchStartPosition, eventData.position, m_StartTouchTime,  Time.time);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (m_Dragging)
		{
			m_Dragging = false;
			GlobalGameVariables.m_GameController.ThrowWeapon(TouchStartPosition, eventData.position, m_StartTouchTime, Time.time);								
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		m_Dragging = true;
		m_StartTouchTime = Time.time;	
		TouchStartPosition = eventData.position;
	}
}
