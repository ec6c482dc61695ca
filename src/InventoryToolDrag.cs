/*
 * Lets a tagged tool be dragged under the mouse and snaps it back on release. Start records the
 * resting anchored position and rotation. OnMouseDrag moves the object to the cursor at its
 * current screen depth and shows InventoryObject.Instance.EyeClose. OnMouseUp restores the
 * recorded pose and hides EyeClose. Objects tagged Untagged, or with any tag other than Brush,
 * Shower, EyeBrow, Steam, Pimple and Powder, are not moved.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InventoryToolDrag : MonoBehaviour
{

    public Vector3 OrignalPos;
    public Quaternion OrignalRotation;
    /// <summary>
    /// Sprite put onto a Shower-tagged tool while it is dragged; nothing in this class swaps it
    /// back on release.
    /// </summary>
    public Sprite icon_Shower_2;

    // Use this for initialization
    void Start()
    {
        // Captured once at Start, so a release always returns the tool to this first pose even if
        // the layout changes later.
        OrignalPos = GetComponent<RectTransform>().anchoredPosition;
        OrignalRotation = this.transform.rotation;
    }

    /// <summary>
    /// Unity calls this every frame while a mouse button that was pressed over this object's
    /// collider is held.
    /// </summary>
    public void OnMouseDrag()
    {
        if (this.gameObject.tag == "Untagged")
        {
            return;
        }

        if (this.gameObject.tag == "Brush")
        {
            // Converting the current position to screen space gives its depth z. Feeding the mouse
            // x and y with that z back to world space keeps the tool at the same distance from the
            // camera while it follows the cursor.
            Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

            // Set on every drag frame; OnMouseUp turns it off again for the same tags.
            InventoryObject.Instance.EyeClose.SetActive(true);



        } else if (this.gameObject.tag == "Shower")
        {
            this.gameObject.GetComponent<Image>().sprite = icon_Shower_2;

            Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

            InventoryObject.Instance.EyeClose.SetActive(true);
        }
        else if(this.gameObject.tag == "EyeBrow")
        {
            Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

            InventoryObject.Instance.EyeClose.SetActive(true);
        }
        else if(this.gameObject.tag == "Steam")
        {
            Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

            InventoryObject.Instance.EyeClose.SetActive(true);
        }
        else if (this.gameObject.tag == "Pimple")
        {
            Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

            InventoryObject.Instance.EyeClose.SetActive(true);
        }
        else if( this.gameObject.tag == "Powder"  )
        {
            Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

            InventoryObject.Instance.EyeClose.SetActive(true);
        }
    }

    /// <summary>
    /// Unity calls this when the button pressed over this collider is released. The tag checks
    /// mirror OnMouseDrag, so the same tools are put back.
    /// </summary>
    public void OnMouseUp()
    {
        if (this.gameObject.tag == "Untagged")
        {
            return;
        }

       

        if (this.gameObject.tag == "Brush")
        {
            this.transform.rotation = OrignalRotation;
            // anchoredPosition is a Vector2, so the z of OrignalPos is dropped; the rotation is
            // restored in world space, as it was recorded.
            this.GetComponent<RectTransform>().anchoredPosition = OrignalPos;


            InventoryObject.Instance.EyeClose.SetActive(false);
        }
        else if (this.gameObject.tag == "Shower")
        {
            this.transform.rotation = OrignalRotation;
            this.GetComponent<RectTransform>().anchoredPosition = OrignalPos;
            InventoryObject.Instance.EyeClose.SetActive(false);
        }
        else if (this.gameObject.tag == "EyeBrow")
        {
            this.transform.rotation = OrignalRotation;
            this.GetComponent<RectTransform>().anchoredPosition = OrignalPos;
            InventoryObject.Instance.EyeClose.SetActive(false);
        }
        else if (this.gameObject.tag == "Steam")
        {
            this.transform.rotation = OrignalRotation;
            this.GetComponent<RectTransform>().anchoredPosition = OrignalPos;
            InventoryObject.Instance.EyeClose.SetActive(false);
        }
        else if (this.gameObject.tag == "Pimple")
        {
            this.transform.rotation = OrignalRotation;
            this.GetComponent<RectTransform>().anchoredPosition = OrignalPos;
            InventoryObject.Instance.EyeClose.SetActive(false);
        }
        else if (this.gameObject.tag == "Powder")
        {
            this.transform.rotation = OrignalRotation;
            this.GetComponent<RectTransform>().anchoredPosition = OrignalPos;
            InventoryObject.Instance.EyeClose.SetActive(false);
        }
    }




}
