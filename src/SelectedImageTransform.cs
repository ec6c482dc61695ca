using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves the selected item toward the centre and grows it to full size, then dresses the doll and
/// destroys itself once it arrives.
/// </summary>
public class SelectedImageTransform : MonoBehaviour {
	//=======================================================================
	// This script used to handle  Dynamic make-up related works
	//========================================================================
	public static SelectedImageTransform Instance; // public static variable for make-up Instance
	string tp;// string tp to getTottle Type

	private RectTransform rc;//rectTransform varable
	bool IsScal;//bool to chack like screen active or not

	void Start () {
		rc = GetComponent<RectTransform> ();//set RectTransform value
	}

	//=======================================================================================
	// this function to active Instance
	//=======================================================================================
	void Awake() { Instance = this;}

	//=======================================================================================
	// this function used to update
	//=======================================================================================
	public void Update ()  {
		// Stays false until DlScal has stored the particle type, so the doll is never dressed with
		// an unset tp.
		if (IsScal) {
			// Set rectTransform Lerp position to moveing Forword
			rc.anchoredPosition = Vector3.LerpUnclamped (new Vector3 (rc.anchoredPosition.x, rc.anchoredPosition.y, 0), Vector3.zero, 11 * Time.deltaTime);
			// Scalling avaliable selected Item
			rc.localScale = Vector3.LerpUnclamped (rc.localScale, new Vector3 (1f, 1f, 1f), 10 * Time.deltaTime);
			// When player ready to use Selected Item
			if (rc.anchoredPosition.x <= 2) {
				// The item counts as arrived inside a 4-unit band around x = 0; with LerpUnclamped
				// it gets close each frame, so a narrower band could keep it from ever triggering.
				if (rc.anchoredPosition.x >= -2) {
					//------------------------------
					// changes the Doll Depanding on Item
					//-------------------------------
					DollClothChanger.Instance.Dress.sprite = ArrayManager.Instance.dressArray [PlayerManagment.dressIndx];
					// Dress and hair are always applied, so their indices must already be valid;
					// the optional pieces below use -1 to mean "none chosen" and keep their
					// current sprite.
					DollClothChanger.Instance.Hair.sprite = ArrayManager.Instance.hairArray [PlayerManagment.hairIndx];

					//------------------------------
					// to add sprite depeding on player Make-up
					//-------------------------------
					if (PlayerManagment.necklessIndx != -1) {
						DollClothChanger.Instance.NeckLess.sprite = ArrayManager.Instance.necklessArray [PlayerManagment.necklessIndx];
					}
					if (PlayerManagment.backIndx != -1) {
						DollClothChanger.Instance.Back.sprite = ArrayManager.Instance.backArray [PlayerManagment.backIndx];
					}
					if (PlayerManagment.banglesIndx != -1) {
						DollClothChanger.Instance.Bangles.sprite = ArrayManager.Instance.banglesArray [PlayerManagment.banglesIndx];
					}
					if (PlayerManagment.waistbandIndx != -1) {
						DollClothChanger.Instance.WaistBand.sprite = ArrayManager.Instance.waistbandArray [PlayerManagment.waistbandIndx];
					}
					if (PlayerManagment.BindiIndx != -1) {
						DollClothChanger.Instance.Bindi.sprite = ArrayManager.Instance.BindiArray [PlayerManagment.BindiIndx];
					}
					if (PlayerManagment.NoseringIndx != -1) {
						DollClothChanger.Instance.NoseRing.sprite = ArrayManager.Instance.NoseRingArray [PlayerManagment.NoseringIndx];
					}
					if (PlayerManagment.TikaIndx != -1) {
						DollClothChanger.Instance.Tika.sprite = ArrayManager.Instance.TikaArray [PlayerManagment.TikaIndx];
					}
					if (PlayerManagment.earringIndx != -1) {
						DollClothChanger.Instance.Earring.sprite = ArrayManager.Instance.earringArray [PlayerManagment.earringIndx];
					}
					// to active Particle system
					ActiveParticleEffect (); 
					//destory onject
					Destroy (gameObject);
				}
			}
		}
	}

	//=======================================================================
	// this function to Active Delay Time Scalling
	//=======================================================================
	public void DelayScaling(Vector2 _targetPos, GameObject _parent, string particleType)  {
		// The parent is activated before the coroutine starts because a coroutine cannot run on an
		// inactive object.
		_parent.SetActive (true);//active parent GameObject Item
		IsScal = false;
		// Resetting IsScal first stops a previous call's movement until the new particle type is
		// stored.
		StartCoroutine (DlScal (particleType));
	}

	//=======================================================================
	// this function to active DelayScaling
	//=======================================================================
	IEnumerator DlScal(string particleType){
		// Waits at least one frame, so the movement starts on a later Update than the call.
		yield return new WaitForSeconds (0.001f);
		tp = particleType;
		IsScal = true;
	}

	//==============================================================================
	// this function to active Particle Effect
	//==============================================================================
	public void ActiveParticleEffect(){
		// Uses the type stored by DlScal, so this needs a DelayScaling call first or tp is still
		// null.
		DollClothChanger.Instance.ActiveParticle (tp);
	}

}
