/*
 * Holds the EyeClose and EyeCover objects behind a static Instance set in Awake.
 */
using UnityEngine;

public class InventoryObject : MonoBehaviour {
		public static InventoryObject Instance;
	 public GameObject EyeClose;
	 public GameObject EyeCover;

		void Awake(){
				Instance=this;
		}
}
