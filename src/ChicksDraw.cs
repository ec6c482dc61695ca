using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Paints cheek colour by copying pixels from the chosen source texture onto ChicksImage's texture,
/// and erases them to clear.
/// </summary>
public class ChicksDraw : MonoBehaviour {
	//==========================================================
	// This class send to handel chick Draw
	//==========================================================

	// ennum to chack chicks type
	public enum ChicksBrushType{ None, ChicksBrush, Eraser }

	//===========================static varable=======================
	public static ChicksDraw Instance;// static varable for Base Loader handel

	//==================================================
	private ChicksBrushType cbt;// ennum varable for chicks
	/// <summary>
	/// -1 means no cheek colour is chosen yet; Circle indexes OriginalChicks with it, so painting
	/// needs a prior ChicksChange or LongPress.
	/// </summary>
	public int CIndex=-1;// int varable to chack chicks selectet Item
	private int Radius = 50;// int varable for Radius
	 
	//==========================bool varable===============================

	public bool IsActiveChicksBrush;// bool varable to chack chicks Brush active or Not

	//=============================Img varable==============================
	public  Image ChicksImage;// Img varable to handle Chicks Iuimagem

	//=================================GameObject------------------
	public GameObject ChicksBrush;//GameObject varable for chicks Brush
	public GameObject Eraser;// GameObject varable for Eraseo

	//=========================float varble=========================

	public float BrushRadius; // float varable for brush Radius

	//============================Sprite array===============================

	public Sprite[] OriginalChicks;// Sprite Array to store all Chicks
	public Sprite[] Brush;// sprite array to store all cheks Brush

	//----------------GameObject array--------------------------
	public GameObject[] OriginalChicksBrush;// GameObject array varable tor Chisks Brush

	//===================vector3 varable==========================

	private Vector3 ChickStartPoint;// store Chicks start Position

	// RectTransform varable
	private RectTransform ChicksBrushPos;
	private RectTransform EraserPos;
	private RectTransform ChickEmptyPos;
	public RectTransform ChickEndAnimPos;

	//=========================int varable=========================================
	private int x, y, px, nx, py, ny, d;//int varable 

	//=======================header Section========================================
	void Awake() {
		// The painted texture stays modified between scene loads, so it is cleared here when
		// returning with the reset flag set.
		Instance = this;
		// Reset details when player back from tryon
		if (PlayerManagment.IsMakeUpReset) {
			ResetImage();
			ChicksImage.sprite.texture.Apply();
		}
	}

	void Start () {
		// set value
		ChicksBrushPos = ChicksBrush.GetComponent<RectTransform> ();
		EraserPos = Eraser.GetComponent<RectTransform> ();
		// This is the same RectTransform as ChicksBrushPos; the intro animation and drawing both
		// move the brush itself.
		ChickEmptyPos = ChicksBrush.GetComponent<RectTransform> ();

	}

	//==============================================================
	//  This function used to clear texture
	//==============================================================
	public void ResetImage(){
		// This needs a readable texture. SetPixels only takes effect after Apply, which the caller
		// must do.
		Color[] colors = ChicksImage.sprite.texture.GetPixels ();
		for (int i = 0; i < colors.Length; i++) {
			colors [i] = Color.clear;
		}
		ChicksImage.sprite.texture.SetPixels (colors);
	}

	//===============================================================
	// Chicks changes function use to Change Chicks
	//===============================================================
	public void ChicksChange (int Index) {
		// when player change chicks
		if (CIndex != Index) {
			CIndex = Index;//store Chicks Index
			ChicksBrush.GetComponent<Image> ().sprite = Brush [Index];
			for (int i = 0; i < OriginalChicksBrush.Length; i++) {
				OriginalChicksBrush [i].SetActive (true);
			}
			// Hides the swatch of the picked colour while the brush carries it, and shows all the
			// others again.
			OriginalChicksBrush [Index].SetActive (false);
			StartCoroutine (ChickStartStartAnim ());
		}
	}

	//================================================================
	// this function to active Chicks Brush
	//================================================================
	public void ActiveChicksBrush(string item){
		if (item == "ChicksBrush") {
			IsActiveChicksBrush = true;//active chicksBrush
			cbt = ChicksDraw.ChicksBrushType.ChicksBrush;//bet brush type
		} else if (item == "Eraser"){
			IsActiveChicksBrush = true;//active chicksBrush
			cbt = ChicksDraw.ChicksBrushType.Eraser;//bet brush type
		}
		// Horizontal scrolling is turned off while drawing so drags paint and do not scroll the
		// item list.
		ScrollSnapRect.Instance.gameObject.GetComponent<ScrollRect>().horizontal = false;
	}

	//=========================================================================
	// Coroutine to handel chicks anim
	//=========================================================================
	IEnumerator ChickStartStartAnim(){
		yield return new WaitForSeconds (0.01f);
		// Converts the screen position to coordinates centred on the screen; this assumes the
		// parent is centred and unscaled.
		ChickStartPoint = new Vector3 (-Screen.width / 2,-Screen.height / 2) + Input.mousePosition;
		ChickEmptyPos.localPosition =ChickStartPoint;
		ChickEmptyPos.localEulerAngles = new Vector3 (ChickEmptyPos.localEulerAngles.x, ChickEmptyPos.localEulerAngles.y,1);
		// The loop runs until both axes round equal to the rest.
		while (Mathf.RoundToInt(ChickEmptyPos.localPosition.x)!=Mathf.RoundToInt(ChickEndAnimPos.localPosition.x) 
			|| Mathf.RoundToInt(ChickEmptyPos.localPosition.y)!=Mathf.RoundToInt(ChickEndAnimPos.localPosition.y)
		) {
			// Stops the slide once the player starts drawing, so the animation and the drag do not
			// both move the brush.
			if (IsActiveChicksBrush) {
				break;
			}
			ChickEmptyPos.localPosition = Vector3.LerpUnclamped (ChickEmptyPos.localPosition, ChickEndAnimPos.localPosition, Time.deltaTime * 5f);
			yield return null;
		}
	}

	//==================================================================
	// this function to handle mounse Long press for chicks
	//==================================================================
	public void LongPress(int Index){
		// Re-pressing the same colour does nothing, so the brush only activates on a change of
		// colour.
		if (CIndex != Index) {
			CIndex = Index;//store Chicks Index
			ChicksBrush.GetComponent<Image> ().sprite = Brush [Index];
			for (int i = 0; i < OriginalChicksBrush.Length; i++) {
				OriginalChicksBrush [i].SetActive (true);
			}
			OriginalChicksBrush [Index].SetActive (false);
			// Update uses this flag to release every tool when the finger lifts.
			PlayerManagment.isLongPress = true;
			ActiveChicksBrush ("ChicksBrush");
		}
	}

	//================================================================
	// this function to Deactive Chicks Brush
	//================================================================
	public void DeActiveChicksBrush(){
		if (cbt == ChicksDraw.ChicksBrushType.ChicksBrush) {
			// Sends the brush back to its resting spot at the end of the slide.
			ChicksBrush.GetComponent<RectTransform> ().localPosition= ChickEndAnimPos.localPosition;
			IsActiveChicksBrush = false;//chicks brush not Active
			cbt = ChicksDraw.ChicksBrushType.None;//set type zero
		} else if (cbt == ChicksDraw.ChicksBrushType.Eraser) {
			Eraser.GetComponent<RectTransform> ().anchoredPosition = Eraser.GetComponent<InventoryTool> ().OrignalPos;
			Eraser.transform.rotation = Eraser.GetComponent<InventoryTool> ().OrignalRotation;
			IsActiveChicksBrush = false;//chicks brush not Active
			cbt = ChicksDraw.ChicksBrushType.None;//set type zero
		}
		ScrollSnapRect.Instance.gameObject.GetComponent<ScrollRect>().horizontal = true;
	}
	
	//===========================================================
	// Header Section
	//=========================================================
	void Update () {
		// reset when chicksbrush becomes not active
		if (Input.GetMouseButtonUp (0) && PlayerManagment.isLongPress)
		{
			// One release resets all four drawing tools, since any of them may have started the
			// long press.
			DeActiveChicksBrush ();
			EyeShadowDraw.Instance.DeActiveShadowBrush ();
			EyeLinerDraw.Instance.DeActiveLinerBrush ();
			LipsTickDraw.Instance.DeActiveShadowBrush ();
			PlayerManagment.isLongPress = false;
		}
		// active chicks brush
		if (IsActiveChicksBrush) {
			Vector2 cb = Vector2.zero;
			// if chicksBrushtype active
			if (cbt == ChicksDraw.ChicksBrushType.ChicksBrush) {
				Vector3 _tempPos = ChicksBrush.transform.GetChild (0).gameObject.GetComponent<RectTransform> ().anchoredPosition;
				// The child's offset, scaled by resolution, is subtracted so that the child (the
				// brush tip) stays under the finger instead of the brush's pivot.
				ChicksBrushPos.localPosition = new Vector3 (-Screen.width / 2, -Screen.height / 2)+ Input.mousePosition - (_tempPos*ResoluationWiseSet.Instance.scal);
				cb = ChicksBrushPos.anchoredPosition;
				// The brush uses the radius set in the inspector; the eraser below is fixed at
				// 100.
				Radius = (Mathf.RoundToInt(BrushRadius));
				Vector2 localPos = Vector2.zero;
				//changes vactor3 to vacotr2
				RectTransformUtility.ScreenPointToLocalPointInRectangle(ChicksImage.rectTransform, cb, Camera.main, out localPos);
				//Cercle Circle Fn
				Circle(Mathf.RoundToInt (localPos.x), Mathf.RoundToInt (localPos.y), Radius);
				//texter apply
				ChicksImage.sprite.texture.Apply ();
			}
			//if eraser active
			else if(cbt == ChicksDraw.ChicksBrushType.Eraser){
				EraserPos.localPosition = new Vector3 (-Screen.width / 2, -Screen.height / 2)+ Input.mousePosition;
				cb = EraserPos.anchoredPosition;
				float eraserRadius = 100f;
				// Radius value
				Radius = (Mathf.RoundToInt(eraserRadius));
				Vector2 localPos = Vector2.zero;
				// changer Vector3 to vacotr2
				RectTransformUtility.ScreenPointToLocalPointInRectangle(ChicksImage.rectTransform, cb, Camera.main, out localPos);
				//call Circle function
				Circle(Mathf.RoundToInt (localPos.x), Mathf.RoundToInt (localPos.y), Radius);
				// Apply uploads the changes made by SetPixel; without it the eraser's work stays
				// invisible.
				ChicksImage.sprite.texture.Apply ();
			}
		}
	}

	//==================================================================
	// this function used to cercle inputs
	//==================================================================
	private void Circle(int cx, int cy, int r)  {
		// Fills a disc by quarter symmetry. For each column x in 0..r, d = ceil(sqrt(r^2 - x^2));
		// for example r = 50 and x = 30 give d = 40, so rows 0..40 are mirrored into all four
		// quadrants.
		for (x = 0; x <= r; x ++) {
			d = (int) Mathf.Ceil(Mathf.Sqrt(r * r - x * x));
			for (y = 0; y <= d ; y ++) {
				// active chicks brush type
				if (cbt == ChicksDraw.ChicksBrushType.ChicksBrush) {
					//increase Radius
					px = cx + x;
					nx = cx - x;
					py = cy + y;
					ny = cy - y;
					// Copies the same pixel from the source so the colour matches the face
					// exactly. This assumes both textures share one size and layout.
					ChicksImage.sprite.texture.SetPixel(px, py, OriginalChicks [CIndex].texture.GetPixel(px, py));
					ChicksImage.sprite.texture.SetPixel(nx, py, OriginalChicks [CIndex].texture.GetPixel(nx, py));
					ChicksImage.sprite.texture.SetPixel(px, ny, OriginalChicks [CIndex].texture.GetPixel(px, ny));
					ChicksImage.sprite.texture.SetPixel(nx, ny, OriginalChicks [CIndex].texture.GetPixel(nx, ny));
				}
				//when eraser active
				else if(cbt == ChicksDraw.ChicksBrushType.Eraser){
					px = cx + x;
					nx = cx - x;
					py = cy + y;
					ny = cy - y;
					ChicksImage.sprite.texture.SetPixel(px, py, Color.clear);//set empty space
					ChicksImage.sprite.texture.SetPixel(nx, py, Color.clear);
					ChicksImage.sprite.texture.SetPixel(px, ny, Color.clear);
					ChicksImage.sprite.texture.SetPixel(nx, ny, Color.clear);
				}
			}
		}
	}
	//================================= end sections draw class for Chekcs=========================





}
