/*
 * Lets the user paint eye shadow onto a UI Image by revealing pixels of a chosen pre-drawn shade
 * texture, or erase them back to transparent. Selecting a shade (ShadowChange or LongPress)
 * records the index, swaps the brush sprite and hides the matching palette object.
 * ActiveShadowBrush then arms a tool, and each Update moves the brush or eraser to the pointer and
 * stamps a filled circle into the Image's texture through Circle. DeActiveShadowBrush puts the
 * tool back and unlocks scrolling, and Awake publishes the component through the static Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EyeShadowDraw : MonoBehaviour
{
    public static EyeShadowDraw Instance;
    public enum EyeShadBrushType
    {
        None,
        BackBrush,
        Eraser,
    }
    /// <summary>
    /// Current tool. Update and Circle branch on it, so None paints nothing even while
    /// IsActiveShadowBrush is true.
    /// </summary>
    EyeShadBrushType EST;

    [HideInInspector]
    public int EyeIndex = -1;
    public bool IsActiveShadowBrush;
    public Image EyeShadowImage;

    public GameObject BackBrush, Eraser;
    public float BrushRadius;

    /// <summary>
    /// OriginalShadow holds the finished shade textures that Circle copies from, and EyeBrush holds
    /// the brush sprites. Both are indexed by the same shade index as OriginalShadBrush.
    /// </summary>
    public Sprite[] OriginalShadow, EyeBrush;

    public GameObject[] OriginalShadBrush;
    int Radius = 50;
    RectTransform ShadBrushPos, EraserPos;
    /// <summary>
    /// Scratch loop variables for Circle, kept as fields and overwritten on every call.
    /// </summary>
    int x, y, px, nx, py, ny, d;

    private void Awake()
    {
        Instance = this;
        // ResetImage does not upload its changes, hence the Apply right after it.
        if (PlayerManagment.IsMakeUpReset)
        {
            ResetImage();
            EyeShadowImage.sprite.texture.Apply();
        }
    }

    void Start()
    {
        ShadBrushPos = BackBrush.GetComponent<RectTransform>();
        EraserPos = Eraser.GetComponent<RectTransform>();
        // This is the same RectTransform as ShadBrushPos, so the start animation moves the brush
        // object itself.
        EyeShadowEmptyPos = BackBrush.GetComponent<RectTransform>();
    }
    /// <summary>
    /// Sets every pixel of the painted texture to transparent in CPU memory only. The caller must
    /// call Apply for the change to show.
    /// </summary>
    public void ResetImage()
    {
        Color[] mainColors = EyeShadowImage.sprite.texture.GetPixels();
        for (int i = 0; i < mainColors.Length; i++)
        {
            mainColors[i] = Color.clear;
        }
        EyeShadowImage.sprite.texture.SetPixels(mainColors);
    }
    public void ShadowChange(int sIndex)
    {
        // Reselecting the current shade does nothing, so the glide is not restarted.
        if (EyeIndex != sIndex)
        {
            EyeIndex = sIndex;
            BackBrush.GetComponent<Image>().sprite = EyeBrush[sIndex];
            // Shows every palette object, then hides only the chosen one.
            for (int i = 0; i < OriginalShadBrush.Length; i++)
            {
                OriginalShadBrush[i].SetActive(true);
            }
            OriginalShadBrush[sIndex].SetActive(false);
            StartCoroutine(EyeShadowStartAnim());
        }
    }
    RectTransform EyeShadowEmptyPos;
    public RectTransform EyeShadowEndAnimPos;
    Vector3 EyeShadowStartPoint;
    IEnumerator EyeShadowStartAnim()
    {
        yield return new WaitForSeconds(0.01f);
        // Moves the origin from the bottom-left of the screen to its centre. For example, on a
        // 1080x1920 screen a pointer at (540, 960) becomes (0, 0).
        EyeShadowStartPoint = new Vector3(-Screen.width / 2, -Screen.height / 2) + Input.mousePosition;
        EyeShadowEmptyPos.localPosition = EyeShadowStartPoint;
        EyeShadowEmptyPos.localEulerAngles = new Vector3(EyeShadowEmptyPos.localEulerAngles.x, EyeShadowEmptyPos.localEulerAngles.y, 1);
        // The loop runs until both rounded coordinates match the target.
        while (Mathf.RoundToInt(EyeShadowEmptyPos.localPosition.x) != Mathf.RoundToInt(EyeShadowEndAnimPos.localPosition.x)
             || Mathf.RoundToInt(EyeShadowEmptyPos.localPosition.y) != Mathf.RoundToInt(EyeShadowEndAnimPos.localPosition.y))
        {
            // Arming the brush mid-glide ends the animation so it does not fight Update over the
            // brush position.
            if (IsActiveShadowBrush)
            {
                break;
            }
            else
            {
                // Each frame covers deltaTime*5 of the remaining gap, about 8% at 60 fps. The gap
                // shrinks geometrically until the rounded test above passes.
                EyeShadowEmptyPos.localPosition = Vector3.LerpUnclamped(EyeShadowEmptyPos.localPosition,
                    EyeShadowEndAnimPos.localPosition, Time.deltaTime * 5.0f);
            }
            yield return null;
        }

    }
    public void ActiveShadowBrush(string item)
    {
        // Any other string leaves the tool state unchanged but still locks horizontal scrolling.
        if (item == "BackBrush")
        {
            IsActiveShadowBrush = true;
            EST = EyeShadBrushType.BackBrush;
        }
        else if (item == "Eraser")
        {
            IsActiveShadowBrush = true;
            EST = EyeShadBrushType.Eraser;
        }
        ScrollSnapRect.Instance.gameObject.GetComponent<ScrollRect>().horizontal = false;
    }
    public void LongPress(int Index)
    {
        // Unlike ShadowChange, this skips the glide and arms the brush at once. A long press on
        // the already selected shade does nothing, not even arming.
        if (EyeIndex != Index)
        {
            EyeIndex = Index;
            BackBrush.GetComponent<Image>().sprite = EyeBrush[Index];
            for (int i = 0; i < OriginalShadBrush.Length; i++)
            {
                OriginalShadBrush[i].SetActive(true);
            }
            OriginalShadBrush[Index].SetActive(false);
            PlayerManagment.isLongPress = true;
            ActiveShadowBrush("BackBrush");
        }
    }
    public void DeActiveShadowBrush()
    {
        // The brush returns to the glide's end position, while the eraser is restored from its
        // InventoryTool's stored position and rotation. With no tool active, only scrolling is
        // unlocked.
        if (EST == EyeShadBrushType.BackBrush)
        {
            BackBrush.GetComponent<RectTransform>().localPosition = EyeShadowEndAnimPos.localPosition;
            IsActiveShadowBrush = false;
            EST = EyeShadBrushType.None;

        }
        else if (EST == EyeShadBrushType.Eraser)
        {
            Eraser.GetComponent<RectTransform>().anchoredPosition = Eraser.GetComponent<InventoryTool>().OrignalPos;
            Eraser.transform.rotation = Eraser.GetComponent<InventoryTool>().OrignalRotation;
            IsActiveShadowBrush = false;
            EST = EyeShadBrushType.None;
        }
        ScrollSnapRect.Instance.gameObject.GetComponent<ScrollRect>().horizontal = true;
    }
    void Update()
    {
        if (!IsActiveShadowBrush)
        {
            return;
        }
        Vector2 radiusPos = Vector2.zero;
        if (EST == EyeShadBrushType.BackBrush)
        {
            Vector3 offset = BackBrush.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition;
            // The first child's anchored position, scaled by ResoluationWiseSet.Instance.scal, is
            // subtracted from the centred pointer position.
            ShadBrushPos.localPosition = (new Vector3(-Screen.width / 2, -Screen.height / 2) + Input.mousePosition - (offset * ResoluationWiseSet.Instance.scal));

            radiusPos = ShadBrushPos.anchoredPosition;
            Radius = Mathf.RoundToInt(BrushRadius);
            Vector2 localPos = Vector2.zero;
            // The brush's anchored position is converted into the painted Image's local space.
            // Circle then uses the rounded result directly as texel coordinates.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(EyeShadowImage.rectTransform, radiusPos, Camera.main, out localPos);

            Circle(Mathf.RoundToInt(localPos.x), Mathf.RoundToInt(localPos.y), Radius);
            // One Apply per frame uploads all the SetPixel writes that Circle made.
            EyeShadowImage.sprite.texture.Apply();
        }
        else if (EST == EyeShadBrushType.Eraser)
        {
            EraserPos.localPosition = (new Vector3(-Screen.width / 2, -Screen.height / 2) + Input.mousePosition);

            radiusPos = EraserPos.anchoredPosition;
            // The eraser uses a fixed radius of 100 regardless of BrushRadius.
            float bradius = 100;
            Radius = Mathf.RoundToInt(bradius);
            Vector2 localPos = Vector2.zero;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(EyeShadowImage.rectTransform, radiusPos, Camera.main, out localPos);

            Circle(Mathf.RoundToInt(localPos.x), Mathf.RoundToInt(localPos.y), Radius);
            EyeShadowImage.sprite.texture.Apply();
        }
    }

    /// <summary>
    /// Fills a disc by walking one quadrant and mirroring each offset into all four. For r=2: x=0
    /// gives d=ceil(sqrt 4)=2, x=1 gives ceil(sqrt 3)=2, and x=2 gives 0. Points on the axes are
    /// written twice with the same value.
    /// </summary>
    void Circle(int cx, int cy, int r)
    {
        for (x = 0; x <= r; x++)
        {
            d = (int)Mathf.Ceil(Mathf.Sqrt(r * r - x * x));
            for (y = 0; y <= d; y++)
            {
                if (EST == EyeShadBrushType.BackBrush)
                {
                    px = cx + x;
                    nx = cx - x;
                    py = cy + y;
                    ny = cy - y;
                    // Copies the same coordinate from the selected shade texture, so painting
                    // reveals that shade rather than a flat colour. GetPixel and SetPixel need
                    // both textures to be readable.
                    EyeShadowImage.sprite.texture.SetPixel(px, py, OriginalShadow[EyeIndex].texture.GetPixel(px, py));

                    EyeShadowImage.sprite.texture.SetPixel(nx, py, OriginalShadow[EyeIndex].texture.GetPixel(nx, py));

                    EyeShadowImage.sprite.texture.SetPixel(px, ny, OriginalShadow[EyeIndex].texture.GetPixel(px, ny));

                    EyeShadowImage.sprite.texture.SetPixel(nx, ny, OriginalShadow[EyeIndex].texture.GetPixel(nx, ny));
                }
                else if (EST == EyeShadBrushType.Eraser)
                {
                    px = cx + x;
                    nx = cx - x;
                    py = cy + y;
                    ny = cy - y;

                    // Erasing writes the same transparent value that ResetImage uses.
                    EyeShadowImage.sprite.texture.SetPixel(px, py, Color.clear);

                    EyeShadowImage.sprite.texture.SetPixel(nx, py, Color.clear);

                    EyeShadowImage.sprite.texture.SetPixel(px, ny, Color.clear);

                    EyeShadowImage.sprite.texture.SetPixel(nx, ny, Color.clear);
                }
            }
        }
    }
}
