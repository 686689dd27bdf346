/*
 * Base for on-screen joysticks. It holds the background and handle transforms, the handle travel
 * factor, and the inputVector that subclasses fill from pointer events and that Horizontal and
 * Vertical expose.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
	[Header("Components")]
	public RectTransform background;
	public RectTransform handle;

	/// <summary>
	/// handleLimit scales only how far the handle is drawn, not the input value.
	/// </summary>
	[Header("Options")]
	[Range(0f, 2f)]
	public float handleLimit = 1f;

	[HideInInspector]
	public Vector2 inputVector = Vector2.zero;	

	public float Horizontal { get { return inputVector.x; } }
	public float Vertical { get { return inputVector.y; } }

	public virtual void OnDrag(PointerEventData eventData)
	{
			
	}

	public virtual void OnPointerDown(PointerEventData eventData)
	{
		
	}

	public virtual void OnPointerUp(PointerEventData eventData)
	{
		
	}
}
