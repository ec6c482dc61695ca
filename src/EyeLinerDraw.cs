/*
 * Lets the player paint an eyeliner layer onto a texture and erase it with the mouse. Picking a
 * liner sets the brush sprite and animates the brush from the cursor to a parked spot. Activating
 * a tool then makes Update follow the cursor each frame and stamp a circle into EyeLinerImage's
 * texture, copying pixels from the chosen original liner or clearing them. The single Instance is
 * reached from elsewhere, for example ChicksDraw's Update calls DeActiveLinerBrush when a long
 * press ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EyeLinerDraw : MonoBehaviour {
	//===========================================================================
	// This class used to Drow liner
	//============================================================================

	//Ennum to check liner type
	public enum EyeLinerType{ None,  BorderBrush, Eraser }
	//static varable
	public static EyeLinerDraw Instance;
	/// <summary>
	/// Current tool; Update and Circle do nothing to the texture while it is None.
	/// </summary>
	private EyeLinerType ELT;//EyeLiner type varable
	/// <summary>
	/// -1 means no liner chosen yet, so the first pick of any index, including 0, passes the change
	/// checks.
	/// </summary>
	public int LinerIndex=-1;//Liner index varable
	private int Radius = 50;//varable to chack Radius
	// bool varable
	public bool IsActiveLinerBrush;

	public Image EyeLinerImage;//ImgBase varable

	public GameObject BorderBrush;// object for border to store border Object
	public GameObject Eraser;//Object to store Eraser

	//Float varable
	public float BrushRadius;//float varable for BrushRadius

	//Sprite array
	public Sprite[] OriginalLiner;//Sprite array to store Original Liner
	public Sprite[] EyeBrush;//sprite array to store eye Brush

	//Object Array
	public GameObject[] OriginalLinerBrush;//array to store original liner brushes

	// vactor varable to hold EyelinerBrush
	private RectTransform LinerBrushPos;
	private RectTransform EraserPos;

	//int varable
	private int x, y, px, nx, py, ny, d;
	/// <summary>
	/// Set in Start to the same RectTransform as LinerBrushPos, so the start animation and drawing
	/// both move the BorderBrush object.
	/// </summary>
	private RectTransform EyeLinerEmptyPos;
	public RectTransform EyeLinerEndAnimPos; 
	private Vector3 EyeLinerStartPoint;

	//Awake used to call instant Body
	void Awake() {
		Instance = this;
		// Only clears when returning with the reset flag set; Apply is needed because ResetImage
		// changes only the CPU copy of the pixels.
		if (PlayerManagment.IsMakeUpReset) {
			ResetImage();
			EyeLinerImage.sprite.texture.Apply();
		}
	}

	// header Section
	void Start () {
		LinerBrushPos = BorderBrush.GetComponent<RectTransform> ();
		EraserPos = Eraser.GetComponent<RectTransform> ();
		EyeLinerEmptyPos = BorderBrush.GetComponent<RectTransform> ();

	}

	//=================================================================
	// this function used to clear EyerLiner texture
	//==================================================================
	public void ResetImage(){
		// The array is read only to get one entry per pixel before every entry is set to clear.
		Color[] colors = EyeLinerImage.sprite.texture.GetPixels ();
		for (int i = 0; i < colors.Length; i++) {
			colors [i] = Color.clear;
		}
		EyeLinerImage.sprite.texture.SetPixels (colors);
	}

	//==================================================================
	// This function used to change Eyeliner
	//==================================================================
	public void LinerChange (int lIndex) {
		if (LinerIndex != lIndex) {
			LinerIndex = lIndex;
			BorderBrush.GetComponent<Image> ().sprite = EyeBrush [lIndex];
			// Shows every tray brush, then hides the chosen one so it looks as if it was picked
			// up.
			for (int i = 0; i < OriginalLinerBrush.Length; i++) {
				OriginalLinerBrush [i].SetActive (true);
			}
			OriginalLinerBrush [lIndex].SetActive (false);
			StartCoroutine (EyeLinerStartAnim ());
		}
	}

	//===============================================================
	// Coroutine to handel Eyeliner anim
	//===============================================================
	IEnumerator EyeLinerStartAnim(){
		// The short wait puts the start after the current frame's input handling.
		yield return new WaitForSeconds (0.01f);
		// Moves screen pixels to a centred position, e.g. on 1920x1080 a cursor at (960,540) gives
		// (0,0).
		EyeLinerStartPoint = new Vector3 (-Screen.width / 2, -Screen.height / 2) + Input.mousePosition;
		EyeLinerEmptyPos.localPosition = EyeLinerStartPoint;
		EyeLinerEmptyPos.localEulerAngles = new Vector3 (EyeLinerEmptyPos.localEulerAngles.x, EyeLinerEmptyPos.localEulerAngles.y, 90);
		// Because of &&, the loop ends when either rounded comparison matches, or as soon as a
		// tool is activated so dragging takes over.
		while (Mathf.RoundToInt(EyeLinerEmptyPos.localPosition.x)!= (Mathf.RoundToInt (EyeLinerEndAnimPos.localPosition.x)-(200*ResoluationWiseSet.Instance.scal)) 
			&& Mathf.RoundToInt(EyeLinerEmptyPos.localPosition.y-(100*ResoluationWiseSet.Instance.scal))!=Mathf.RoundToInt(EyeLinerEndAnimPos.localPosition.y)
			) {
			if (IsActiveLinerBrush) {
				break;
			}
			// Moves a fraction deltaTime*5 of the remaining distance each frame, about 8% at 60
			// fps, toward the end spot shifted by (-200,-100) times the scale.
			EyeLinerEmptyPos.localPosition = Vector3.LerpUnclamped (EyeLinerEmptyPos.localPosition, new Vector3(EyeLinerEndAnimPos.localPosition.x-(200*ResoluationWiseSet.Instance.scal),EyeLinerEndAnimPos.localPosition.y-(100*ResoluationWiseSet.Instance.scal), EyeLinerEndAnimPos.localPosition.z), Time.deltaTime * 5f);
			EyeLinerEmptyPos.localEulerAngles = Vector3.LerpUnclamped(EyeLinerEmptyPos.localEulerAngles, new Vector3 (EyeLinerEmptyPos.localEulerAngles.x, EyeLinerEmptyPos.localEulerAngles.y,0), Time.deltaTime * 7f);
			yield return null;
		}
	}

	//==================================================================
	// this function used to active Liner Brush
	//==================================================================
	public void ActiveLinerBrush(string item){
		if (item == "BorderBrush") {
			IsActiveLinerBrush = true;
			ELT = EyeLinerDraw.EyeLinerType.BorderBrush;
		} else if (item == "Eraser"){
			IsActiveLinerBrush = true;
			ELT = EyeLinerDraw.EyeLinerType.Eraser;
		}
		// Horizontal scrolling is turned off while any tool call is made, so drags paint instead
		// of scrolling the list.
		ScrollSnapRect.Instance.gameObject.GetComponent<ScrollRect>().horizontal = false;
	}

	//==================================================================
	// this function used to DeActive Liner Brush
	//==================================================================
	public void DeActiveLinerBrush(){
		// Both branches clear the active flag; a brush returns to the offset parked spot, the
		// eraser to the position and rotation stored on its InventoryTool.
		if (ELT == EyeLinerDraw.EyeLinerType.BorderBrush) {
			BorderBrush.GetComponent<RectTransform> ().localPosition = new Vector3(EyeLinerEndAnimPos.localPosition.x-(200*ResoluationWiseSet.Instance.scal),EyeLinerEndAnimPos.localPosition.y-(100*ResoluationWiseSet.Instance.scal), EyeLinerEndAnimPos.localPosition.z); 
			IsActiveLinerBrush = false;
			ELT = EyeLinerDraw.EyeLinerType.None;
		}else if (ELT == EyeLinerDraw.EyeLinerType.Eraser) {
			Eraser.GetComponent<RectTransform> ().anchoredPosition = Eraser.GetComponent<InventoryTool> ().OrignalPos;
			Eraser.transform.rotation = Eraser.GetComponent<InventoryTool> ().OrignalRotation;
			IsActiveLinerBrush = false;
			ELT = EyeLinerDraw.EyeLinerType.None;
		}
		// Scrolling comes back even when no tool was active.
		ScrollSnapRect.Instance.gameObject.GetComponent<ScrollRect>().horizontal = true;
	}

	//==================================================================
	// This function used to handel liner Long press funtion
	//==================================================================
	public void LongPress(int Index){
		// Long-pressing the liner already selected does nothing, unlike a first pick.
		if (LinerIndex != Index) {
			LinerIndex = Index;
			BorderBrush.GetComponent<Image> ().sprite = EyeBrush [Index];
			for (int i = 0; i < OriginalLinerBrush.Length; i++) {
				OriginalLinerBrush [i].SetActive (true);
			}
			OriginalLinerBrush [Index].SetActive (false);
			// Cleared by ChicksDraw's Update on mouse release, which then calls
			// DeActiveLinerBrush.
			PlayerManagment.isLongPress = true;
			ActiveLinerBrush ("BorderBrush");
		}
	}

	//=====================================================================
	//Header section------------------------------
	void Update () {
		if (IsActiveLinerBrush) {
			Vector2 cb = Vector2.zero;
			if (ELT == EyeLinerDraw.EyeLinerType.BorderBrush) {
				// The child's offset is subtracted so that the child, not the brush pivot, sits
				// under the cursor.
				Vector3 _tempPos = BorderBrush.transform.GetChild (0).gameObject.GetComponent<RectTransform> ().anchoredPosition;
				LinerBrushPos.localPosition = new Vector3 (-Screen.width / 2, -Screen.height / 2)+ Input.mousePosition - (_tempPos*ResoluationWiseSet.Instance.scal);
				cb = LinerBrushPos.anchoredPosition;
				Radius = (Mathf.RoundToInt(BrushRadius));
				Vector2 localPos = Vector2.zero;
				// Turns the brush position into coordinates in the image's rect, which Circle uses
				// as pixel coordinates.
				RectTransformUtility.ScreenPointToLocalPointInRectangle(EyeLinerImage.rectTransform, cb, Camera.main, out localPos);
				Circle(Mathf.RoundToInt (localPos.x), Mathf.RoundToInt (localPos.y), Radius);
				// Uploads all SetPixel changes of this frame at once.
				EyeLinerImage.sprite.texture.Apply ();
			}
			else if(ELT == EyeLinerDraw.EyeLinerType.Eraser){
				EraserPos.localPosition = new Vector3 (-Screen.width / 2, -Screen.height / 2)+ Input.mousePosition;
				cb = EraserPos.anchoredPosition;
				float eraserRadius = 100f;
				// The eraser uses a fixed radius of 100 and ignores BrushRadius.
				Radius = (Mathf.RoundToInt(eraserRadius));
				Vector2 localPos = Vector2.zero;
				RectTransformUtility.ScreenPointToLocalPointInRectangle(EyeLinerImage.rectTransform, cb, Camera.main, out localPos);
				Circle(Mathf.RoundToInt (localPos.x), Mathf.RoundToInt (localPos.y), Radius);
				EyeLinerImage.sprite.texture.Apply ();
			}
		}
	}

	private void Circle(int cx, int cy, int r)  {
		for (x = 0; x <= r; x ++) {
			// Height of the circle at column x; for r=2, x=0 and x=1 give d=2 and x=2 gives d=0.
			d = (int) Mathf.Ceil(Mathf.Sqrt(r * r - x * x));
			for (y = 0; y <= d ; y ++) {
				if (ELT == EyeLinerDraw.EyeLinerType.BorderBrush) {
					px = cx + x;
					nx = cx - x;
					py = cy + y;
					ny = cy - y;
					// Each quadrant pixel is copied from the same coordinates of the chosen
					// original liner, so painting reveals that artwork.
					EyeLinerImage.sprite.texture.SetPixel(px, py, OriginalLiner [LinerIndex].texture.GetPixel(px, py));
					EyeLinerImage.sprite.texture.SetPixel(nx, py, OriginalLiner [LinerIndex].texture.GetPixel(nx, py));
					EyeLinerImage.sprite.texture.SetPixel(px, ny, OriginalLiner [LinerIndex].texture.GetPixel(px, ny));
					EyeLinerImage.sprite.texture.SetPixel(nx, ny, OriginalLiner [LinerIndex].texture.GetPixel(nx, ny));
				}else if(ELT == EyeLinerDraw.EyeLinerType.Eraser){
					px = cx + x;
					nx = cx - x;
					py = cy + y;
					ny = cy - y;
					// Erasing writes transparent pixels in all four mirrored quadrants.
					EyeLinerImage.sprite.texture.SetPixel(px, py, Color.clear);
					EyeLinerImage.sprite.texture.SetPixel(nx, py, Color.clear);
					EyeLinerImage.sprite.texture.SetPixel(px, ny, Color.clear);
					EyeLinerImage.sprite.texture.SetPixel(nx, ny, Color.clear);
				}
			}
		}
	}

	//===================================== End Section==========
}
