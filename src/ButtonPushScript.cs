/*
 * Gives a UI button a pressed look by shifting its child icons down while a pointer holds it and
 * back up on release or exit, and plays a click sound on press. Events on a non-interactable
 * Button are ignored; without a Button component that check is skipped. isTouching records the
 * hold, so re-entering while still pressed pushes the icons down again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class ButtonPushScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
	private List<RectTransform> icons;
	private Button t_button;

	private Vector3 originalPos;
	private Vector3 downPos;

	public float downAmount = 3;

	private bool isTouching;

	// Use this for initialization
	private void Awake ()
	{
		t_button = GetComponent<Button> ();

		icons = new List<RectTransform> ();
		int childrenCount = transform.childCount;
		Transform t_transform = transform;
		for (int i = 0; i < childrenCount; i++)
		{
			icons.Add (t_transform.GetChild (i).GetComponent<RectTransform> ());
		}
		if (icons.Count > 0)
		{
			// Every child is moved to the first child's position, so all icons share one rest spot
			// and one pressed spot; with downAmount 3, a rest at (0, 10) presses to (0, 7). With
			// no children, both positions stay zero and the loops do nothing.
			originalPos = icons [0].localPosition;
			downPos = originalPos + Vector3.down * downAmount;
		}
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		// Check if button is eligible
		if (t_button != null && t_button.interactable == false)
			return;

		// Raise up
		isTouching = false;

		foreach (RectTransform icon in icons)
		{
			icon.localPosition = originalPos;
		}
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		// Check if button is eligible
		if (t_button != null && t_button.interactable == false)
			return;

		AudioHelper.PlayAudio (AudioID.Click);
		isTouching = true;

		foreach (RectTransform icon in icons)
		{
			icon.localPosition = downPos;
		}
	}

	public void OnPointerEnter (PointerEventData eventData)
	{
		// Check if button is eligible
		if (t_button != null && t_button.interactable == false)
			return;

		if (isTouching)
		{
			foreach (RectTransform icon in icons)
			{
				icon.localPosition = downPos;
			}
		}
	}

	public void OnPointerExit (PointerEventData eventData)
	{
		// Check if button is eligible
		if (t_button != null && t_button.interactable == false)
			return;

		// Exit leaves isTouching set, so the Enter check can restore the pressed look if the
		// pointer comes back.
		foreach (RectTransform icon in icons)
		{
			icon.localPosition = originalPos;
		}
	}
}
