/*
 * Inspector-editable record pairing a GameObject with two flags, IsPosSet and IsScaleSet.
 */
using UnityEngine;

[System.Serializable]
public struct ResetObj
{
    public bool IsPosSet;
    public GameObject gameObj;
    public bool IsScaleSet;
}
