/*
 * Dresses the doll images on Start. Cheeks, lips and eyes get fixed sprites, and the other items
 * get sprites picked from ArrayManager by the indices stored in PlayerManagment. An index of -1
 * means nothing was chosen: the lens images are hidden, while the other optional items keep
 * whatever sprite their Image already had.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetAllImageToDoll : MonoBehaviour {
	public Image chicks;
	public Image lip;
	public Image eyeBorder;
	public Image eyeBack;
	public Image rLens;
	public Image lLens;
	[Header("-----------------------")]
	[Space]
	public Image dress;
	public Image hair;
	public Image neckless;
	public Image Bindi;
	public Image Nosering;
	public Image Tika;
	public Image earring;
	public Image Back;
	public Image Bangles;
	public Image WaistBand;
	[Header("-----------------------")]
	[Space]
	public Sprite ChickSprite;
	public Sprite LipSprite;
	public Sprite eyelinerSprite;
	public Sprite eyebackSprite;
	/// <summary>
	/// Runs once per instance, so later changes to the PlayerManagment indices are not shown until
	/// Start runs on a new instance.
	/// </summary>
	void Start () {
		chicks.sprite=ChickSprite;
		lip.sprite=LipSprite;
		eyeBorder.sprite=eyelinerSprite;
		eyeBack.sprite=eyebackSprite;
		// Both lens images are given one shared sprite, so the left and right lenses always match.
		if(PlayerManagment.LensIndex==-1){
			rLens.gameObject.SetActive(false);
			lLens.gameObject.SetActive(false);
		}else{
			rLens.sprite= lLens.sprite= ArrayManager.Instance.LensArray[PlayerManagment.LensIndex];
		}


		// Dress and hair have no -1 check, so their indices must always point into their arrays.
		dress.sprite=ArrayManager.Instance.dressArray[PlayerManagment.dressIndx];
		hair.sprite=ArrayManager.Instance.hairArray[PlayerManagment.hairIndx];

		if(PlayerManagment.necklessIndx!=-1){
			neckless.sprite=ArrayManager.Instance.necklessArray[PlayerManagment.necklessIndx];
		}
		if(PlayerManagment.BindiIndx!=-1){
			Bindi.sprite=ArrayManager.Instance.BindiArray[PlayerManagment.BindiIndx];
		}
		if(PlayerManagment.NoseringIndx!=-1){
			Nosering.sprite=ArrayManager.Instance.NoseRingArray[PlayerManagment.NoseringIndx];
		}
		if(PlayerManagment.TikaIndx!=-1){
			Tika.sprite=ArrayManager.Instance.TikaArray[PlayerManagment.TikaIndx];
		}
		if(PlayerManagment.earringIndx!=-1){
			earring.sprite=ArrayManager.Instance.earringArray[PlayerManagment.earringIndx];
		}
		if(PlayerManagment.backIndx!=-1){
						Back.sprite = ArrayManager.Instance.backArray [PlayerManagment.backIndx];
		}
		if(PlayerManagment.banglesIndx!=-1){
						Bangles.sprite = ArrayManager.Instance.banglesArray [PlayerManagment.banglesIndx];
		}
		if(PlayerManagment.waistbandIndx!=-1){
						WaistBand.sprite = ArrayManager.Instance.waistbandArray [PlayerManagment.waistbandIndx];
		}
				PhoenixCrossPromo.Instance.ShowCrossPromoUI ();

	}
}
