/*
 * While this Powder tool stays on a Powder-tagged object, it lightens that object and closeeye by
 * one grey step per physics step. It starts at 225 and stops at 255; for example, after 30 steps
 * both reach full white.
 */
using UnityEngine;
using UnityEngine.UI;
using AlneZo;

public class PowderTool : MonoBehaviour {

    public static PowderTool Instance;

    public int dollcolor = 225;
    public GameObject body , closeeye;
    void Awake()
    {
        Instance = this;
    }
    void OnTriggerStay(Collider other)
    {
        if (this.gameObject.tag == "Powder" && other.gameObject.tag == "Powder" && dollcolor != 255)
        {

            dollcolor++;

            byte color = System.Convert.ToByte(dollcolor);
            other.gameObject.GetComponent<Image>().color = new Color32(color, color, color, 255);
            closeeye.GetComponent<Image>().color = new Color32(color, color, color, 255);
        }
        
    }
}
