/*
 * Fires onLongPress once a pointer has been held down on the object for half a second.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonLongPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,IPointerExitHandler
{
	private float holdTime = 0.5f;
	public UnityEvent onLongPress = new UnityEvent();


	public void OnPointerDown(PointerEventData eventData)
	{
		Invoke("OnLongPress", holdTime);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		// Releasing the pointer or leaving the object before then cancels the pending call.
		CancelInvoke("OnLongPress");
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		CancelInvoke("OnLongPress");
	}

	private void OnLongPress()
	{
		onLongPress.Invoke();
	}

}
