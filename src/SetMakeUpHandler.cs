using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the chosen make-up sprites onto the face images when the scene starts.
/// </summary>
public class SetMakeUpHandler : MonoBehaviour {
	//================================================================================
	// This script handle the Make-up Utems and all Melate around the UI
	//=================================================================================
	public Image Chicks;//Img varable to handle Chicks item
	public Image Lip;//Img varable to handle lip item
	public Image EyeBorder;//Img varable to handle eyeBorder item
	public Image EyeBack;//Img varable to handle eyeBack item

	public Image RLens;//Img varable to handle Lens item
	public Image LLens;//Img varable to handle Lens item

	public Sprite ChickSprite;//Sprite varable to handle Chicks item
	public Sprite LipSprite;//Sprite varable to handle Lip item
	public Sprite eyelinerSprite;//Sprite varable to handle eyeliner item
	public Sprite eyebackSprite;//Sprite varable to handle eyeback item

	void Start () {
		// Set Sprite
		Chicks.sprite = ChickSprite;
		Lip.sprite = LipSprite;
		EyeBorder.sprite = eyelinerSprite;
		EyeBack.sprite = eyebackSprite;
		// -1 means no lens is chosen, and the lens images then keep their scene sprites.
		if (PlayerManagment.LensIndex != -1) {
			Sprite s = ArrayManager.Instance.LensArray [PlayerManagment.LensIndex];
			LLens.sprite = s;
			// Both eyes share one sprite so the left and right lenses always match.
			RLens.sprite = s;
		}
		
	}

}
