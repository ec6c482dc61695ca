/*
 * Cycles a UI image through the BackGround sprites on each ChangeBg call and activates only the
 * particle object with the same index.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackGroundChange : MonoBehaviour {
	public Sprite[] BackGround;
	public GameObject[] _particle;
	public Image BGImage;
	private int bgIndex;

	public void ChangeBg(){
		bgIndex++;
		if(bgIndex == BackGround.Length){
			bgIndex=0;
		}
		BGImage.sprite=BackGround[bgIndex];
		for(int j=0;j<_particle.Length;j++){
			_particle[j].SetActive(false);
		}
		_particle[bgIndex].SetActive(true);

	}
}
