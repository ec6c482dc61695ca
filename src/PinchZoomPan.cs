/*
 * Pans this object with one finger and pinch-zooms ZoomImage with two. Both happen only while a
 * press is held, from MouseDown to MouseUp, and while PlayerManagment.isZoomEnable is true. Update
 * checks both flags each frame and then branches on the touch count. The zoom limits are
 * multiplied by ResoluationWiseSet.Instance.scal, so that instance must exist before the first
 * pinch.
 */
using UnityEngine;
using AlneZo;

public class PinchZoomPan : MonoBehaviour
{
	public static PinchZoomPan Instance;
	private bool IsMoveScal;
	private int panFingerId;
	private float minScal = 0.5f;
	private float maxScal = 1.5f;
	private float currentScal = 1.0f;
	private float perspectiveZoomSpeed = 0.001f;
	public RectTransform ZoomImage;
	private float OffsetX, OffsetY;
	private Touch touch;
	public Canvas canvas;

	void Awake ()
	{
				
		Instance = this;
	}

				/// <summary>
				/// Moves by the first touch's movement since the last frame, in screen pixels,
				/// along this transform's local axes.
				/// </summary>
				void PanCamera ()
				{
						Vector2 touchDeltaPosition = Input.GetTouch (0).deltaPosition;
						transform.Translate (touchDeltaPosition.x, touchDeltaPosition.y, 0);
				}
				
				public void MouseDown ()
				{
						if (!PlayerManagment.isZoomEnable) {
								return;
						}
						IsMoveScal = true;
				}
				
				public void MouseUp ()
				{
						if (!PlayerManagment.isZoomEnable) {
								return;
						}
						IsMoveScal = false;
				}
				
				void Update ()
				{
						if (!IsMoveScal) {
								return;
						}						
						if (!PlayerManagment.isZoomEnable) {
								return;
						}
			

						switch (Input.touchCount) {
			
								case 1: 
										touch = Input.GetTouch (0);
										// The pan finger is recorded only on Began. A drag
										// therefore pans only if this script saw that finger start
										// while a press was held.
										if (touch.phase == TouchPhase.Began) {
												panFingerId = touch.fingerId;
										} else if (touch.fingerId == panFingerId && touch.phase == TouchPhase.Moved) {
												PanCamera ();
										}
			
										break;

								case 2: 
										PinchZoomInOut ();
									
										break;

								default:
									
										break;
						}
			
				}

				void PinchZoomInOut ()
				{
						if (Input.touchCount == 2) {
							
								Touch touchZero = Input.GetTouch (0);
								Touch touchOne = Input.GetTouch (1);
					
								Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
								Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
					
								float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
								float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
					
								// This value is positive when the fingers move together. Example:
								// a previous gap of 200 and a current gap of 300 give -100, so
								// currentScal rises by 0.1. With scal 1 the result is clamped to
								// between 0.5 and 1.5.
								float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

								currentScal += -deltaMagnitudeDiff * perspectiveZoomSpeed;
			
								currentScal = Mathf.Clamp (currentScal, minScal * ResoluationWiseSet.Instance.scal, maxScal * ResoluationWiseSet.Instance.scal);
						
								ZoomImage.localScale = new Vector2 (currentScal, currentScal);
						}
				}
}
