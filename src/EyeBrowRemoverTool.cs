/*
 * Gathers every child of the left and right eyebrow groups into the static EyeBrowImage array,
 * which SpaMaskScript uses to switch their colliders on and off. When this EyeBrow-tagged tool
 * touches an EyeBrow-tagged piece, it plays a sound, lets that piece fall under gravity and
 * flashes Eyebrowimg's child for half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AlneZo;
public class EyeBrowRemoverTool : MonoBehaviour
{

    public GameObject Eyebrowimg;
    internal static GameObject[] EyeBrowImage;

    public GameObject EyeBrowLeft;
    public GameObject EyeBrowRight;

    // Use this for initialization
    void Start()
    {

        int i = 0;
        // Sized as twice the left count, so the right group must have the same number of children;
        // 3 per side gives 6 slots.
        int Total = EyeBrowLeft.transform.childCount*2;

        EyeBrowImage = new GameObject[Total];

        foreach (Transform child in EyeBrowLeft.transform)
        {
            EyeBrowImage[i] = child.gameObject;
            i++;
        }

       foreach (Transform child in EyeBrowRight.transform)
        {
            EyeBrowImage[i] = child.gameObject;
            i++;
        }

    }//Start() ends

    void OnTriggerEnter(Collider other)
    {
        if (this.gameObject.tag == "EyeBrow" && other.gameObject.tag == "EyeBrow")
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.EyeBrowSound, true, 1f);

            other.gameObject.GetComponent<Rigidbody>().useGravity = true;

            Eyebrowimg.GetComponent<Image>().color = new Color32(255,255,255,0);
            Eyebrowimg.transform.GetChild(0).gameObject.SetActive(true);

            StartCoroutine(EyeImgReset());
        }
    }//OnTriggerEnter ends

   IEnumerator EyeImgReset()
    {
        yield return new WaitForSeconds(0.5f);
        Eyebrowimg.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        Eyebrowimg.transform.GetChild(0).gameObject.SetActive(false);
    }
}//Class Ends
