/*
 * Turns drags, measured from the joystick's screen position found at start, into an input vector
 * no longer than one, and moves the handle to match.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixedJoystick : Joystick
{
	[Header("Fixed Joystick")]
	private Vector2 joystickPosition = Vector2.zero;
	private Camera cam = new Camera();

	void Start()
	{
		joystickPosition = RectTransformUtility.WorldToScreenPoint(cam, background.position);	
	}

	public override void OnDrag(PointerEventData eventData)
	{
		Vector2 direction = eventData.position - joystickPosition;
		// Offsets beyond half the background width are clamped to unit length. With width 200, an
		// offset of (50,0) gives (0.5,0).
		inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x/2f);	
		handle.anchoredPosition = ( inputVector * background.sizeDelta.x / 2f) * handleLimit;
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		// A press counts as a drag, so input starts at once.
		OnDrag(eventData);
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		// Release recentres both the input and the handle.
		inputVector = Vector2.zero;
		handle.anchoredPosition = Vector2.zero;
	}
}
