/*
 * Shows one inventory panel at a time and scrolls its scrollbar from 0 to 1. ToolSelection stores
 * the chosen index in PlayerManagment and resets that panel's scrollbar. A coroutine then hides
 * the other panels, shows the chosen one and sets the shared IsScrolllerp flag, which Update
 * animates and clears.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class BottomToolSelection : MonoBehaviour
{
    public static BottomToolSelection Instance;
    public GameObject[] InventoryPanelSelection;
    public Scrollbar[]  InventoryPanelScroll;
    Scrollbar scrollbarSidePanel;
    internal static bool IsScrollDelay=true;
    public int itemIndex=-1;
    void Awake()
    {
        Instance=this;
    }
    void Start () 
    {
        scrollbarSidePanel=InventoryPanelScroll[0];
        ToolSelection(PlayerManagment.DressUpButtonSelectedIndex);
    }

    void Update () {
        if(PlayerManagment.IsScrolllerp)
        {
             // At 3 per second, a value starting at 0 reaches 1 after about a third of a second.
             scrollbarSidePanel.value = Mathf.MoveTowards(scrollbarSidePanel.value,1f,Time.deltaTime*3f);
            if(scrollbarSidePanel.value >= 0.99999)
            {
                PlayerManagment.IsScrolllerp=false;
            }
        }
    }

    public void ToolSelection(int toolIndex) {
        // itemIndex starts at -1, so the first call from Start always runs.
        if (itemIndex == toolIndex) return;
        itemIndex = toolIndex;
        PlayerManagment.DressUpButtonSelectedIndex = toolIndex;
        // Clearing the flag stops Update from moving the new scrollbar before its panel is shown.
        PlayerManagment.IsScrolllerp=false;
        scrollbarSidePanel=InventoryPanelScroll[toolIndex];
        scrollbarSidePanel.value=0f;
        StartCoroutine(SideItemOpen());
    }

    IEnumerator SideItemOpen()
    {
        yield return new WaitForSeconds(0f);
        for(int i=0;i<InventoryPanelSelection.Length;i++)
        {
            if(InventoryPanelSelection[i].activeSelf)
            {
                InventoryPanelSelection[i].SetActive(false);
            }
        }
        InventoryPanelSelection[itemIndex].SetActive(true);
        PlayerManagment.IsScrolllerp=true;
    }
}
