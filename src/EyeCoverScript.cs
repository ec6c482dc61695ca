/*
 * Shows or hides the left and right eye and cover objects from button handlers and reports to
 * SpaMaskScript through IsEyeBlink, which is set true only when both covers are active.
 */
using UnityEngine;

public class EyeCoverScript : MonoBehaviour {
		public static EyeCoverScript Instance;
		public GameObject EyeLeft;
		public GameObject EyeRight;
		public GameObject CoverLeft;
		public GameObject CoverRight;

	void Awake()
	{
		Instance = this;
	}
	/// <summary>
	/// Showing an eye hides its cover, so both covers can no longer be active, and IsEyeBlink is
	/// cleared.
	/// </summary>
	public void EyeCoverLeftButton(){
		EyeLeft.SetActive (true);
		CoverLeft.SetActive (false);
		SpaMaskScript.Instance.IsEyeBlink = false;
	}
	
	public void EyeCoverRightButton(){
		EyeRight.SetActive (true);
		CoverRight.SetActive (false);
		SpaMaskScript.Instance.IsEyeBlink = false;
	}

	/// <summary>
	/// Hides all four objects and leaves IsEyeBlink unchanged.
	/// </summary>
	public void ResetEyeCover(){
		EyeLeft.SetActive (false);
		EyeRight.SetActive (false);
		CoverLeft.SetActive (false);
		CoverRight.SetActive (false);
	}

	public void EyeCoverResetLeftButton(){
		EyeLeft.SetActive (false);
		CoverLeft.SetActive (true);
		EyeBlink ();
	}    
	public void EyeCoverResetRightButton(){
		EyeRight.SetActive (false);
		CoverRight.SetActive (true);
		EyeBlink ();
	}
	public void EyeBlink(){
		
		if (CoverLeft.activeSelf && CoverRight.activeSelf) {
			SpaMaskScript.Instance.IsEyeBlink = true;
		} else {
			SpaMaskScript.Instance.IsEyeBlink = false;
		}
	}
		
		

}
