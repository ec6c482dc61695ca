/*
 * Inspector-editable entry naming a panel and holding its prefab plus an array of tool objects.
 */
using UnityEngine;

[System.Serializable]
public struct SpaInventoryPanel
{
    public string SpaInventoryPanelName;
    public GameObject SpaInventoryPanelPrefab;
    public GameObject[] InventoryTool;
}
