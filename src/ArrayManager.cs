/*
 * Holds the sprite sets for the dress-up and make-up items. They are reached through a static
 * Instance that survives scene loads.
 */
using UnityEngine;

public class ArrayManager : MonoBehaviour {

    public static ArrayManager Instance;

    [Header("-------DressUp--------")]
    public Sprite[] dressArray;
    public Sprite[] hairArray;
    public Sprite[] necklessArray;
    public Sprite[] BindiArray;
    public Sprite[] NoseRingArray;
    public Sprite[] TikaArray;
    public Sprite[] backArray;
    public Sprite[] banglesArray;
    public Sprite[] waistbandArray;
    public Sprite[] earringArray;

    [Header("-------MakeUp--------")]
    public Sprite[] LensArray;
    public Sprite[] ChicksArray;
    public Sprite[] EyeBackArray;
    public Sprite[] EyeLinerArray;
    public Sprite[] LipStickArray;

    void Awake()
    {
		// Only the first ArrayManager to wake registers itself and is kept alive. Later copies
		// leave Instance unchanged, but they are not destroyed.
		if (!PlayerManagment.IsArrayManager) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
			PlayerManagment.IsArrayManager = true;
		}
    }
}
