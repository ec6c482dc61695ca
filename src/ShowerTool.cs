/*
 * Switches a Shower-tagged collider's Animator on while this tagged object stays in contact and
 * off when contact ends; the exit path ignores this object's own tag.
 */
using UnityEngine;

public class ShowerTool : MonoBehaviour
{
    #region PRIVATE_METHODS

    private void OnTriggerStay(Collider other)
    {
        if (this.gameObject.tag == "Untagged") {
            return;
        }

        // The collider must carry an Animator, or GetComponent returns null and the enabled check
        // throws.
        if (other.gameObject.tag == "Shower" && !other.gameObject.GetComponent<Animator>().enabled)
        {
            other.gameObject.GetComponent<Animator>().enabled = true;
            
        }

    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Shower")
        {
            other.gameObject.GetComponent<Animator>().enabled = false;
        }

    } 
    #endregion
}  
