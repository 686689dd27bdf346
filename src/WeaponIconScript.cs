/*
 * Slides a weapon's UI icon between a visible y position and a hidden y of 55, and forwards taps
 * to the game controller's weapon selection. Initialization must run before the other methods,
 * since it caches the RectTransform and the positions that the slide coroutines read.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class WeaponIconScript : MonoBehaviour {

	[Header("UI")]
	public string m_WeaponName;
	public WeaponScript.WeaponControlMode m_WeaponControlMode;
	
	[Header("Icon")]
	public Image WeaponIconImage;
	public Text	WeaponCount;

	[Header("Prefab")]
	public GameObject m_WeaponPrefab;
	[HideInInspector]public int Count;

	[Header("HandAnimation")]
	public WeaponHandled m_WeaponHandled;

	public enum WeaponHandled{
		whRight,
		whLeft
	}

	public AnimationClip
		m_GrabAnim,
		m_UngrabAnim,
		m_ShotAnim;

	RectTransform m_WeaponIconRT;
	bool _WeaponIconIsShowing;

	Vector3
		VisiblePos,
		InvisiblePos;
	float _YPos;

	public void Initialization(float _Y, int _Count) {
		m_WeaponIconRT = this.gameObject.GetComponent<RectTransform> ();
		Count = _Count;
		_YPos = _Y;
		VisiblePos = new Vector3 (0.0f, _YPos, 0.0f);
		InvisiblePos = new Vector3 (0.0f, 55.0f, 0.0f);
		m_WeaponIconRT.anchoredPosition = VisiblePos;
	}

	public void ShowIcon() {
		WeaponCount.text = Count.ToString ();
		// Stopping the opposite coroutine by name keeps the two slides from fighting over the
		// icon's position.
		StopCoroutine ("_HideIcon");
		StartCoroutine ("_ShowIcon");
	}

	public void HideIcon() {
		StopCoroutine ("_ShowIcon");
		StartCoroutine("_HideIcon");
	}

	IEnumerator _ShowIcon() {
		float StartTime = Time.time;
		Vector3 StartPos = m_WeaponIconRT.anchoredPosition;
		while (m_WeaponIconRT.anchoredPosition.y > _YPos) {
			// The lerp factor reaches 1 after 0.1 s, so the slide lasts about a tenth of a second.
			// If the icon already sits at or below the visible y, the loop never runs.
			m_WeaponIconRT.anchoredPosition = Vector3.Lerp (StartPos, VisiblePos, (Time.time - StartTime)*10.0f);
			yield return new WaitForSeconds (0.0f);
		}
	}

	IEnumerator _HideIcon() {
		float StartTime = Time.time;
		Vector3 StartPos = m_WeaponIconRT.anchoredPosition;
		// The loop ends once the icon reaches y 55, which Lerp clamps to after 0.1 s.
		while (m_WeaponIconRT.anchoredPosition.y < 55.0f) {
			m_WeaponIconRT.anchoredPosition = Vector3.Lerp (StartPos, InvisiblePos, (Time.time - StartTime)*10.0f);
			yield return new WaitForSeconds (0.0f);
		}
	}

	public void SelectWeapon() {
		GlobalGameVariables.m_GameController.SelectWeapon (this.gameObject);
	}
}
