/*
 * Computes a width-based scale factor on Start and applies it to the listed objects' scale and
 * anchored positions and to the Eraser's position. PinchZoomPan reads scal for its zoom limits.
 */
using UnityEngine;

public class ResoluationWiseSet : MonoBehaviour {
		public static ResoluationWiseSet Instance;
		public ResetObj[] gameArray;
		public GameObject Eraser;
		private float refrenceScal = 1.0f;
		private float refrencePos = 954.0f;
		public float scal = 1.0f;
		void Awake(){
				Instance=this;
		}
		void Start () {
				ResizeItems ();
		}
		public void ResizeItems(){
				// The scale is relative to a 1536-pixel-wide screen, so a width of 768 gives 0.5.
				scal = Screen.width * refrenceScal / 1536.0f;
				for (int i=0; i<gameArray.Length; i++) {
						if(gameArray[i].IsScaleSet){
								gameArray[i].gameObj.transform.localScale= new Vector3(scal , scal ,scal) ;
						}
						if(gameArray[i].IsPosSet){
								// Scaled objects get a fixed y of 954 times scal, which is 477 at
								// scal 0.5. Unscaled objects have their own y multiplied by scal.
								if(gameArray[i].IsScaleSet){
										Vector3 temp = gameArray[i].gameObj.GetComponent<RectTransform>().anchoredPosition;
										gameArray[i].gameObj.GetComponent<RectTransform>().anchoredPosition = new Vector3(temp.x,refrencePos*scal,temp.z);
								}else{
										Vector3 temp = gameArray[i].gameObj.GetComponent<RectTransform>().anchoredPosition;
										gameArray[i].gameObj.GetComponent<RectTransform>().anchoredPosition = new Vector3(temp.x,temp.y*scal,temp.z);
								}
						}
				}
				if (Eraser != null) {
						var temp = Eraser.GetComponent<RectTransform> ().anchoredPosition;
						Eraser.GetComponent<RectTransform> ().anchoredPosition = temp * scal;
				}
    }
}
