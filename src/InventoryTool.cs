/*
 * Stores the starting anchored position and rotation that SpaMaskScript.DeActiveBrush uses to
 * return the tool.
 */
using UnityEngine;

public class InventoryTool : MonoBehaviour
{

    public Vector3 OrignalPos;
    public Quaternion OrignalRotation;

    // Use this for initialization
    void Start()
    {
        OrignalPos = GetComponent<RectTransform>().anchoredPosition;
        OrignalRotation = this.transform.rotation;
    }
	
}
