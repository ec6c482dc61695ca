/*
 * Lets the user paint lipstick onto a UI Image by revealing pixels of a chosen pre-drawn lip
 * texture, or erase them back to transparent. LipsTickChange or LongPress records the shade, shows
 * the lipstick with that shade's sprite and hides the matching palette object. ActiveShadowBrush
 * arms a tool, and each Update moves it to the pointer and stamps a circle through Circle.
 * DeActiveShadowBrush returns the tool and unlocks scrolling; the static Instance is set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LipsTickDraw : MonoBehaviour
{
    public static LipsTickDraw Instance;
    public enum LipsTickType
    {
        None,
        LipStick,
        Eraser,
    }
    /// <summary>
    /// Current tool. Update and Circle branch on it, so None paints nothing.
    /// </summary>
    LipsTickType LST;

    [HideInInspector]
    public int LipstickIndex = -1;
    public bool IsActiveLipsTick;
    public Image LipsTickImage;

    public GameObject LipStick, Eraser;
    public float BrushRadius;

    /// <summary>
    /// OriginalLip holds the finished lip textures that Circle copies from, and Lipstick holds the
    /// tool sprites. Both are indexed by the same shade index as OriginalLipstick.
    /// </summary>
    public Sprite[] OriginalLip, Lipstick;

    public GameObject[] OriginalLipstick;
    int Radius = 50;
    RectTransform LipStickPos, EraserPos;
    /// <summary>
    /// Scratch loop variables for Circle, overwritten on every call.
    /// </summary>
    int x, y, px, nx, py, ny, d;

    private void Awake()
    {
        Instance = this;
        if (PlayerManagment.IsMakeUpReset)
        {
            // ResetImage does not upload its changes, so Apply follows it.
            ResetImage();
            LipsTickImage.sprite.texture.Apply();
        }
    }

    public void ResetImage()
    {
        // Clears every pixel in CPU memory only. The caller must call Apply for the change to
        // show.
        Color[] mainColors = LipsTickImage.sprite.texture.GetPixels();
        for (int i = 0; i < mainColors.Length; i++)
        {
            mainColors[i] = Color.clear;
        }
        LipsTickImage.sprite.texture.SetPixels(mainColors);
    }

    void Start()
    {
        LipStickPos = LipStick.GetComponent<RectTransform>();
        EraserPos = Eraser.GetComponent<RectTransform>();
        // The same RectTransform as LipStickPos, so the glide moves the lipstick object itself.
        LipStickEmptyPos = LipStick.GetComponent<RectTransform>();
    }
    public void LipsTickChange(int lipIndex)
    {
        // Reselecting the current shade does nothing.
        if (LipstickIndex != lipIndex)
        {
            LipstickIndex = lipIndex;
            // Unlike the eye shadow version, the lipstick object is also made visible here.
            LipStick.SetActive(true);
            LipStick.GetComponent<Image>().sprite = Lipstick[lipIndex];
            for (int i = 0; i < OriginalLipstick.Length; i++)
            {
                OriginalLipstick[i].SetActive(true);
            }
            OriginalLipstick[lipIndex].SetActive(false);
            StartCoroutine(LipstickStartAnim());
        }
    }
    RectTransform LipStickEmptyPos;
    public RectTransform LipstickEndAnimPos;
    Vector3 LipstickStartPoint;
    IEnumerator LipstickStartAnim()
    {
        yield return new WaitForSeconds(0.01f);
        // Centres the pointer position so it matches the tool's local position.
        LipstickStartPoint = new Vector3(-Screen.width / 2, -Screen.height / 2) + Input.mousePosition;
        LipStickEmptyPos.localPosition = LipstickStartPoint;
        // The lipstick starts rotated 90 degrees on z and is turned upright during the glide.
        LipStickEmptyPos.localEulerAngles = new Vector3(LipStickEmptyPos.localEulerAngles.x, LipStickEmptyPos.localEulerAngles.y, 90);
        // Like the eye shadow glide, this runs until both rounded axes match the target.
        while (Mathf.RoundToInt(LipStickEmptyPos.localPosition.x) != Mathf.RoundToInt(LipstickEndAnimPos.localPosition.x)
             || Mathf.RoundToInt(LipStickEmptyPos.localPosition.y) != Mathf.RoundToInt(LipstickEndAnimPos.localPosition.y))
        {
            // Arming the tool mid-glide stops the animation so Update alone positions it.
            if (IsActiveLipsTick)
            {
                break;
            }
            else
            {
                // Each frame covers deltaTime*5 of the remaining distance, about 8% at 60 fps.
                LipStickEmptyPos.localPosition = Vector3.LerpUnclamped(LipStickEmptyPos.localPosition,
                    new Vector3(LipstickEndAnimPos.localPosition.x, LipstickEndAnimPos.localPosition.y, LipstickEndAnimPos.localPosition.z), Time.deltaTime * 5.0f);

                // The z rotation eases toward 0 with the faster factor deltaTime*7, about 11% per
                // frame at 60 fps. It is not part of the loop's exit test, so it can stop short of
                // 0.
                LipStickEmptyPos.localEulerAngles = Vector3.LerpUnclamped(LipStickEmptyPos.localEulerAngles,
                    new Vector3(LipStickEmptyPos.localEulerAngles.x, LipStickEmptyPos.localEulerAngles.y, 0), Time.deltaTime * 7.0f);
            }
            yield return null;
        }

    }
    public void ActiveShadowBrush(string item)
    {      
        // Any other string leaves the tool state unchanged but still locks horizontal scrolling.
        if (item == "LipStick")
        {
            IsActiveLipsTick = true;
            LST = LipsTickType.LipStick;           
        }
        else if (item == "Eraser")
        {
            IsActiveLipsTick = true;
            LST = LipsTickType.Eraser;           
        }
        // Locks the ScrollSnapRect's horizontal scrolling while a tool is held;
        // DeActiveShadowBrush unlocks it.
        ScrollSnapRect.Instance.gameObject.GetComponent<ScrollRect>().horizontal = false;
    }
    public void LongPress(int Index)
    {
        // Skips the glide and arms the lipstick at once. A long press on the current shade does
        // nothing, not even arming.
        if (LipstickIndex != Index)
        {
            LipstickIndex = Index;
            LipStick.SetActive(true);
            LipStick.GetComponent<Image>().sprite = Lipstick[Index];
            for (int i = 0; i < OriginalLipstick.Length; i++)
            {
                OriginalLipstick[i].SetActive(true);
            }
            OriginalLipstick[Index].SetActive(false);
            PlayerManagment.isLongPress = true;
            ActiveShadowBrush("LipStick");
        }
    }
    public void DeActiveShadowBrush()
    {
        // The lipstick returns to the glide's end position, while the eraser is restored from its
        // InventoryTool's stored position and rotation. With no tool active, only scrolling is
        // unlocked.
        if (LST == LipsTickType.LipStick)
        {
            LipStick.GetComponent<RectTransform>().localPosition = new Vector3(LipstickEndAnimPos.localPosition.x, LipstickEndAnimPos.localPosition.y, LipstickEndAnimPos.localPosition.z);
            IsActiveLipsTick = false;
            LST = LipsTickType.None;

        }
        else if (LST == LipsTickType.Eraser)
        {
            Eraser.GetComponent<RectTransform>().anchoredPosition = Eraser.GetComponent<InventoryTool>().OrignalPos;
            Eraser.transform.rotation = Eraser.GetComponent<InventoryTool>().OrignalRotation;
            IsActiveLipsTick = false;
            LST = LipsTickType.None;
        }
        ScrollSnapRect.Instance.gameObject.GetComponent<ScrollRect>().horizontal = true;
    }
    void Update()
    {
        if (!IsActiveLipsTick)
        {
            return;
        }
        Vector2 radiusPos = Vector2.zero;
        if (LST == LipsTickType.LipStick)
        {
            Vector3 offset = LipStick.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition;
            // Subtracts the first child's anchored position, scaled by
            // ResoluationWiseSet.Instance.scal, from the centred pointer position.
            LipStickPos.localPosition = (new Vector3(-Screen.width / 2, -Screen.height / 2) + Input.mousePosition - (offset * ResoluationWiseSet.Instance.scal));

            radiusPos = LipStickPos.anchoredPosition;
            Radius = Mathf.RoundToInt(BrushRadius);
            Vector2 localPos = Vector2.zero;
            // Converts the tool's anchored position into the lip Image's local space. Circle uses
            // the rounded result directly as texel coordinates.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(LipsTickImage.rectTransform, radiusPos, Camera.main, out localPos);

            Circle(Mathf.RoundToInt(localPos.x), Mathf.RoundToInt(localPos.y), Radius);
            // A single Apply per frame uploads all of Circle's writes.
            LipsTickImage.sprite.texture.Apply();
        }
        else if (LST == LipsTickType.Eraser)
        {
            EraserPos.localPosition = (new Vector3(-Screen.width / 2, -Screen.height / 2) + Input.mousePosition);

            radiusPos = EraserPos.anchoredPosition;
            // The eraser's radius is fixed at 100, independent of BrushRadius.
            float bradius = 100;
            Radius = Mathf.RoundToInt(bradius);
            Vector2 localPos = Vector2.zero;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(LipsTickImage.rectTransform, radiusPos, Camera.main, out localPos);

            Circle(Mathf.RoundToInt(localPos.x), Mathf.RoundToInt(localPos.y), Radius);
            LipsTickImage.sprite.texture.Apply();
        }
    }

    /// <summary>
    /// Fills a disc by mirroring one quadrant's offsets into all four. For r=1: x=0 gives d=1,
    /// covering (cx, cy±1), and x=1 gives d=0, covering (cx±1, cy). Axis points are written twice
    /// with the same value.
    /// </summary>
    void Circle(int cx, int cy, int r)
    {
        for (x = 0; x <= r; x++)
        {
            d = (int)Mathf.Ceil(Mathf.Sqrt(r * r - x * x));
            for (y = 0; y <= d; y++)
            {
                if (LST == LipsTickType.LipStick)
                {
                    px = cx + x;
                    nx = cx - x;
                    py = cy + y;
                    ny = cy - y;
                    // Copies the matching texel from the selected lip texture, so painting reveals
                    // that shade. Both textures must be readable for GetPixel and SetPixel.
                    LipsTickImage.sprite.texture.SetPixel(px, py, OriginalLip[LipstickIndex].texture.GetPixel(px, py));

                    LipsTickImage.sprite.texture.SetPixel(nx, py, OriginalLip[LipstickIndex].texture.GetPixel(nx, py));

                    LipsTickImage.sprite.texture.SetPixel(px, ny, OriginalLip[LipstickIndex].texture.GetPixel(px, ny));

                    LipsTickImage.sprite.texture.SetPixel(nx, ny, OriginalLip[LipstickIndex].texture.GetPixel(nx, ny));
                }
                else if (LST == LipsTickType.Eraser)
                {
                    px = cx + x;
                    nx = cx - x;
                    py = cy + y;
                    ny = cy - y;

                    // Erasing writes transparency, the same value ResetImage uses.
                    LipsTickImage.sprite.texture.SetPixel(px, py, Color.clear);

                    LipsTickImage.sprite.texture.SetPixel(nx, py, Color.clear);

                    LipsTickImage.sprite.texture.SetPixel(px, ny, Color.clear);

                    LipsTickImage.sprite.texture.SetPixel(nx, ny, Color.clear);
                }
            }
        }
    }
}
