/*
 * Publishes itself as Instance and, at Start, fills the static pimpleImg array with the children
 * of pimple; SpaMaskScript uses that array to switch their colliders. While this Pimple tool
 * touches a Pimple-tagged object, that object's Animator runs, and it stops when contact ends.
 */
using UnityEngine;
using AlneZo;

public class PimpleRemoverTool : MonoBehaviour
{
    public static PimpleRemoverTool Instance;

    public GameObject pimple;
    internal static GameObject[] pimpleImg;
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {

        int i = 0;
        int Total = pimple.transform.childCount;

        pimpleImg = new GameObject[Total];

        foreach (Transform child in pimple.transform)
        {
            pimpleImg[i] = child.gameObject;
            i++;
        }
        
    }

    void OnTriggerStay(Collider other)
    {
        if(this.gameObject.tag == "Pimple" && other.gameObject.tag == "Pimple"    )
        {
            other.gameObject.GetComponent<Animator>().enabled = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (this.gameObject.tag == "Pimple" && other.gameObject.tag == "Pimple")
        {
            other.gameObject.GetComponent<Animator>().enabled = false;
        }
    }
}
