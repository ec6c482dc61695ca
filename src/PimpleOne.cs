/*
 * While this Pimple tool stays in a trigger, fades image p toward transparent and disables p's
 * collider once it is invisible.
 */
using UnityEngine;
using UnityEngine.UI;

public class PimpleOne : MonoBehaviour
{
    public GameObject p;

    float Palpha = 255;
    void OnTriggerStay(Collider other)
    {
        if (this.gameObject.tag == "Pimple" && p.tag == "Pimple")
        {
            // Drops by 5 per physics step, so 255 reaches 0 after 51 steps; the counter then
            // resets.
            Palpha -= 5;
            byte b = System.Convert.ToByte(Palpha);
            p.GetComponent<Image>().color = new Color32(255, 255, 255, b);

            if (p.GetComponent<Image>().color.a < 0.01f)
            {
                p.GetComponent<BoxCollider>().enabled = false;
                Palpha = 255;

            }
        }
    }
}
