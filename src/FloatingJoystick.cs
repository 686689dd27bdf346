/*
 * Shows the joystick wherever the pointer goes down, measures drags from that spot into an input
 * vector no longer than one, and hides it again on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FloatingJoystick : Joystick 
{
	private Vector2 joystickCenter = Vector2.zero;

	void Start()
	{
		// Hidden until a press places it.
		background.gameObject.SetActive(false);
	}

	public override void OnDrag(PointerEventData eventData)
	{
		Vector2 direction = eventData.position - joystickCenter;
		inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x/2f);	
		handle.anchoredPosition = ( inputVector * background.sizeDelta.x / 2f) * handleLimit;
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		background.gameObject.SetActive(true);
		// The centre moves under the press, so a drag's offset starts from zero.
		background.position = eventData.position;
		handle.anchoredPosition = Vector2.zero;
		joystickCenter = eventData.position;
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		background.gameObject.SetActive(false);
		// The handle isn't reset here, but OnPointerDown recentres it on the next press.
		inputVector = Vector2.zero;
	}
}
