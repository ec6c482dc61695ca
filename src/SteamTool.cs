/*
 * While this object is tagged Steam, any Pimple-tagged collider it enters gets its Image sprite
 * swapped to SpaMaskScript.Instance.Pimple_2.
 */
using UnityEngine;
using UnityEngine.UI;

public class SteamTool : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (this.gameObject.tag == "Steam")
        {
            if (other.gameObject.tag == "Pimple")
            {
                other.gameObject.GetComponent<Image>().sprite = SpaMaskScript.Instance.Pimple_2;
            }

        }
    }
}
