/*
 * Builds a paged tool inventory on Start. Each SpaInventoryMainPanel entry becomes one panel as
 * wide as the screen and is filled with that entry's tool prefabs. Horizontal dragging is turned
 * off, so pages change only through Next and Previous. These move the scrollbar in equal steps
 * from the tracked page index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


	public class SpaInventoryTool : MonoBehaviour
	{	
			public static SpaInventoryTool Instance;	
			public GameObject SpaInventoryScrollPanel;
			public GameObject SpaInventoryToolScrollPanel;
			public Scrollbar SpaInventoryScrollbar;
			public SpaInventoryPanel[] SpaInventoryMainPanel;
			private GameObject InventoryPanel, InventoryToolItem;
			private int NumberOfInventoryPanel;

		void Awake(){
				Instance=this;
		}
		void Start ()
		{
		
						SpaInventoryMainScrollBar ();
						StartCoroutine (ScrollbarLoad ());
		}
		
		public void NextInventoryToolItem ()
		{

						// The index stops at the last page, so pressing Next there re-applies the
						// same scrollbar value.
						if (NumberOfInventoryPanel != SpaInventoryMainPanel.Length - 1) {
								NumberOfInventoryPanel++;
						}

						// The scrollbar value for a page is its index divided by (count - 1). With
						// 4 panels, page 2 gives 0.667.
						float oneStep = 1f / (SpaInventoryMainPanel.Length - 1);
						float nextStep = NumberOfInventoryPanel * oneStep;
						SpaInventoryScrollbar.value = nextStep;

		}
		
		public void PreviousInventoryToolItem ()
		{
						if (NumberOfInventoryPanel != 0) {
								NumberOfInventoryPanel--;
						}
		
						float oneStep = 1f / (SpaInventoryMainPanel.Length - 1);
						float nextStep = NumberOfInventoryPanel * oneStep;
						SpaInventoryScrollbar.value = nextStep;

		}
		public void SpaInventoryMainScrollBar ()
		{ 
				for (int i=0; i<SpaInventoryMainPanel.Length; i++) {
						InventoryPanel = Instantiate (SpaInventoryMainPanel [i].SpaInventoryPanelPrefab);
						InventoryPanel.transform.parent = SpaInventoryToolScrollPanel.transform;
						InventoryPanel.transform.localScale = new Vector3 (1, 1, 1);
						InventoryPanel.transform.GetComponent<LayoutElement> ().preferredWidth = Screen.width;
						
						for (int j=0; j<SpaInventoryMainPanel[i].InventoryTool.Length; j++) {
								InventoryToolItem = Instantiate (SpaInventoryMainPanel [i].InventoryTool [j]);
								InventoryToolItem.transform.parent = InventoryPanel.transform;
								InventoryToolItem.transform.localScale = new Vector3 (1, 1, 1);
						}
				}
				SpaInventoryScrollPanel.GetComponent<ScrollRect> ().horizontal = false;
		}
		
		IEnumerator ScrollbarLoad ()
		{
				// Resets the scrollbar to the first page 0.01 seconds after the panels are built,
				// not in the same frame.
				yield return new WaitForSeconds (0.01f);
				SpaInventoryScrollbar.value = 0;
		}
}
