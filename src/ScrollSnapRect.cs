using UnityEngine;

/// <summary>
/// The make-up list's scroll; the drawing scripts lock its ScrollRect through Instance while a
/// brush is in use.
/// </summary>
public class ScrollSnapRect : MonoBehaviour
{
    public static ScrollSnapRect Instance;

    void Awake()
    {
        Instance = this;
    }
}
