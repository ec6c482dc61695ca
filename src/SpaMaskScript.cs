/*
 * Runs the spa tools on the face. ActiveBrush takes a tool name, hides that tool's resting copy,
 * enables the colliders the tool needs and records the tool in tp. Update then moves the active
 * tool to the mouse. For Soap and Brush it also copies a circle of pixels from OriginalMask or
 * OriginalCreamMask into the mask texture, painting the overlay where the tool passes.
 * DeActiveBrush undoes the branch for the current tp using poses stored by InventoryTool.
 * ResetImage clears the mask, including when PlayerManagment.IsSpaReset is set, and EyeBlink
 * repeats every five seconds while IsEyeBlink allows it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AlneZo;

public class SpaMaskScript : MonoBehaviour
{

    public static SpaMaskScript Instance;

    /// <summary>
    /// None means no tool is held; each branch of DeActiveBrush sets tp back to it.
    /// </summary>
    public enum BrushType { None, Soap, Shower, Brush, Steam, PimpleRemover, EyeBrowRemover, Cotton }
    BrushType tp;
    /// <summary>
    /// Update does nothing past the reset check unless ActiveBrush has set this.
    /// </summary>
    bool IsActiveBrush;

    public Image mask;
    public Image body;

    public Sprite OriginalMask;
    public Sprite OriginalCreamMask;

    public GameObject Soap;
    public GameObject OriginalSoap;

    public GameObject Shower;
    public GameObject OriginalShower;
    public GameObject OriginalCreamShower;

    public GameObject Brush;
    public GameObject OriginalBrush;

    public GameObject Steam;
    public GameObject OriginalSteam;

    public GameObject PimpleRemover;
    public GameObject OriginalPimpleRemover;

    public GameObject EyeBrowRemover;
    public GameObject OriginalEyeBrowRemover;

    public GameObject Cotton;
    public GameObject OriginalCotton;

    public GameObject Eye;

    public Sprite Pimple_2;

    /// <summary>
    /// Radii in mask pixels, rounded to the nearest int every frame before Circle uses them; for
    /// example, 12.6 paints with radius 13.
    /// </summary>
    [Header("------Tool Radius-------")]
    public float soapRadius;  
    public float maskRadius;

    /// <summary>
    /// Scratch fields that Circle reuses as loop and coordinate variables. Rds starts at 50, but
    /// Update overwrites it from the active radius before every Circle call.
    /// </summary>
    int x, y, px, nx, py, ny, d, Rds = 50;
    /// <summary>
    /// Cached in Start so Update can move the tools without a component lookup on every frame.
    /// </summary>
    RectTransform SoapPos, ShowerPos, BrushPos, SteamPos, PimplePos, EyeBrowPos, CottonPos;
    /// <summary>
    /// Read by EyeBlink every five seconds. ActiveBrush clears it, and DeActiveBrush sets it back
    /// (for Brush only when both eyes are hidden).
    /// </summary>
    public bool IsEyeBlink = true;
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {

        SoapPos = Soap.GetComponent<RectTransform>();
        ShowerPos = Shower.GetComponent<RectTransform>();
        BrushPos = Brush.GetComponent<RectTransform>();
        SteamPos = Steam.GetComponent<RectTransform>();
        PimplePos = PimpleRemover.GetComponent<RectTransform>();
        EyeBrowPos = EyeBrowRemover.GetComponent<RectTransform>();
        CottonPos = Cotton.GetComponent<RectTransform>();

        CommonScript.Instance.ResetButtonClickPress();
        PlayerManagment.IsSpaReset = false;

        // ResetImage writes only the CPU copy of the texture; Apply uploads it so that the cleared
        // mask is what shows.
        ResetImage();
        mask.sprite.texture.Apply();

        // Starts the self-rescheduling blink cycle once; calling it again would add a second
        // cycle.
        EyeBlink();
    } //Start () ends

    /// <summary>
    /// Nm must match a tool name exactly; any other string changes nothing and leaves tp and
    /// IsActiveBrush as they were.
    /// </summary>
    public void ActiveBrush(string Nm)
    {

        if(Nm == "Soap")
        {
            // A mask whose alpha has faded below full is cleared first, so painting starts from a
            // transparent texture.
            if(mask.color.a < 1)
            {
                ResetImage();
                mask.sprite.texture.Apply();
            }

            mask.color = new Color32(255,255,255,255);
            // Switching the object off and on re-runs OnDisable and OnEnable on its components.
            mask.gameObject.SetActive(false);
            mask.gameObject.SetActive(true);

            OriginalSoap.SetActive(false);
            Eye.SetActive(true);
            IsEyeBlink = false;

            IsActiveBrush = true;
            tp = SpaMaskScript.BrushType.Soap;
        }
        else if(Nm == "Shower")
        {
            // The mask's collider is on only while the shower is held; DeActiveBrush turns it off
            // again.
            mask.GetComponent<BoxCollider>().enabled = true;


            SoundManager.Instance.StopClockSound();
            SoundManager.Instance.PlayClockSound(SoundManager.Instance.WaterShowerSound);

            OriginalShower.SetActive(false);
            OriginalCreamShower.SetActive(false);

            IsEyeBlink = false;

            IsActiveBrush = true;
            Shower.transform.GetChild(0).gameObject.SetActive(true);
            tp = SpaMaskScript.BrushType.Shower;

            // If either eye object is showing, both are swapped for their covers; if both are
            // already hidden, nothing changes.
            if(!EyeCoverScript.Instance.EyeLeft.activeSelf && !EyeCoverScript.Instance.EyeRight.activeSelf)
            {
            }
            else
            {
                EyeCoverScript.Instance.EyeLeft.SetActive(false);
                EyeCoverScript.Instance.EyeRight.SetActive(false);

                EyeCoverScript.Instance.CoverLeft.SetActive(true);
                EyeCoverScript.Instance.CoverRight.SetActive(true);
            }

            Eye.SetActive(true);
        }
        else if (Nm == "Brush")
        {
            if (mask.color.a < 1)
            {
                ResetImage();
                mask.sprite.texture.Apply();
            }

            mask.color = new Color32(255, 255, 255, 255);
            mask.gameObject.SetActive(false);
            mask.gameObject.SetActive(true);

            IsEyeBlink = false;

            OriginalBrush.SetActive(false);

            // Eye is shown only when both EyeCoverScript eyes are hidden.
            if (!EyeCoverScript.Instance.EyeLeft.activeSelf && !EyeCoverScript.Instance.EyeRight.activeSelf)
            {
                Eye.SetActive(true);
            }

            IsActiveBrush = true;
            tp = SpaMaskScript.BrushType.Brush;
        }
        else if (Nm == "Steam")
        {
            // Reads the static array that PimpleRemoverTool fills in its Start, so that component
            // must have started before Steam is picked.
            for (int i = 0; i < PimpleRemoverTool.pimpleImg.Length; i++)
            {
                PimpleRemoverTool.pimpleImg[i].GetComponent<BoxCollider>().enabled = true;
            }

            SoundManager.Instance.StopClockSound();
            SoundManager.Instance.PlayClockSound(SoundManager.Instance.SteamWaterSound);

            OriginalSteam.SetActive(false);
            Eye.SetActive(true);

            IsActiveBrush = true;
            Steam.transform.GetChild(0).gameObject.SetActive(true);
            IsEyeBlink = false;
            tp = SpaMaskScript.BrushType.Steam;
        }
        else if(Nm == "PimpleRemover")
        {
            for (int i = 0; i < PimpleRemoverTool.pimpleImg.Length; i++)
            {
                PimpleRemoverTool.pimpleImg[i].GetComponent<BoxCollider>().enabled = true;
            }
            OriginalPimpleRemover.SetActive(false);


            IsEyeBlink = false;

            Eye.SetActive(true);

            IsActiveBrush = true;
            tp = SpaMaskScript.BrushType.PimpleRemover;
        }
        else if(Nm == "EyeBrowRemover")
        {
            // Pimple colliders go off and eyebrow colliders go on, so only the eyebrows react to
            // this tool.
            for (int i = 0; i < PimpleRemoverTool.pimpleImg.Length; i++)
            {
                PimpleRemoverTool.pimpleImg[i].GetComponent<BoxCollider>().enabled = false;
            }
            for (int i = 0; i < EyeBrowRemoverTool.EyeBrowImage.Length; i++)
            {
                EyeBrowRemoverTool.EyeBrowImage[i].GetComponent<BoxCollider>().enabled = true;
            }


            IsEyeBlink = false;
            
            OriginalEyeBrowRemover.SetActive(false);
            Eye.SetActive(true);
            IsActiveBrush = true;
            tp = SpaMaskScript.BrushType.EyeBrowRemover;
        }
        else if(Nm == "Cotton")
        {
            // Enables the collider on PowderTool's body; the Cotton branch of DeActiveBrush
            // disables it again.
            PowderTool.Instance.body.GetComponent<BoxCollider>().enabled = true;

            IsEyeBlink = false;

            OriginalCotton.SetActive(false);
            Eye.SetActive(true);

            IsActiveBrush = true;
            Cotton.transform.GetChild(0).gameObject.SetActive(true);
            tp = SpaMaskScript.BrushType.Cotton;
        }
    }//ActiveBrush() ends

    /// <summary>
    /// Undoes the ActiveBrush branch that matches tp. With tp at None nothing happens, so a second
    /// call in a row does nothing.
    /// </summary>
    public void DeActiveBrush()
    {
        if(tp == SpaMaskScript.BrushType.Soap)
        {
            // Each tool must carry an InventoryTool; the pose it recorded at Start is put back
            // here.
            Soap.GetComponent<RectTransform>().anchoredPosition = Soap.GetComponent<InventoryTool>().OrignalPos;
            Soap.transform.rotation = Soap.GetComponent<InventoryTool>().OrignalRotation;


            IsEyeBlink = true;
            IsActiveBrush = false;

            OriginalSoap.SetActive(true);
            Eye.SetActive(false);

            tp = SpaMaskScript.BrushType.None;
        }
        else if(tp == SpaMaskScript.BrushType.Shower)
        {
            mask.GetComponent<BoxCollider>().enabled = false;

            mask.gameObject.GetComponent<Animator>().enabled = false;


            SoundManager.Instance.StopClockSound();

            Shower.GetComponent<RectTransform>().anchoredPosition = Shower.GetComponent<InventoryTool>().OrignalPos;
            Shower.transform.rotation = Shower.GetComponent<InventoryTool>().OrignalRotation;

            Eye.SetActive(false);

            IsActiveBrush = false;

            IsEyeBlink = true;

            OriginalShower.SetActive(true);
            OriginalCreamShower.SetActive(true);

            Shower.transform.GetChild(0).gameObject.SetActive(false);

            tp = SpaMaskScript.BrushType.None;

           


        }
        else if (tp == SpaMaskScript.BrushType.Brush)
        {
            Brush.GetComponent<RectTransform>().anchoredPosition = Brush.GetComponent<InventoryTool>().OrignalPos;
            Brush.transform.rotation = Brush.GetComponent<InventoryTool>().OrignalRotation;

            Eye.SetActive(false);

            IsActiveBrush = false;

            // Blinking resumes only if both eyes are hidden, the same check ActiveBrush used
            // before showing Eye.
            if (!EyeCoverScript.Instance.EyeLeft.activeSelf && !EyeCoverScript.Instance.EyeRight.activeSelf)
            {
                IsEyeBlink = true;
            }

            OriginalBrush.SetActive(true);

            tp = SpaMaskScript.BrushType.None;
        }
        else if(tp == SpaMaskScript.BrushType.Steam)
        {
            for (int i = 0; i < PimpleRemoverTool.pimpleImg.Length; i++)
            {
                PimpleRemoverTool.pimpleImg[i].GetComponent<BoxCollider>().enabled = false;
            }
            SoundManager.Instance.StopClockSound();
            Steam.GetComponent<RectTransform>().anchoredPosition = Steam.GetComponent<InventoryTool>().OrignalPos;
            Steam.transform.rotation = Steam.GetComponent<InventoryTool>().OrignalRotation;

            Eye.SetActive(false);

            IsActiveBrush = false;

            IsEyeBlink = true;

            Steam.transform.GetChild(0).gameObject.SetActive(false);

            OriginalSteam.SetActive(true);

            tp = SpaMaskScript.BrushType.None;
        }
        else if(tp == SpaMaskScript.BrushType.PimpleRemover)
        {
            for (int i = 0; i < PimpleRemoverTool.pimpleImg.Length; i++)
            {
                PimpleRemoverTool.pimpleImg[i].GetComponent<BoxCollider>().enabled = false;
            }
            PimpleRemover.GetComponent<RectTransform>().anchoredPosition = PimpleRemover.GetComponent<InventoryTool>().OrignalPos;
            PimpleRemover.transform.rotation = PimpleRemover.GetComponent<InventoryTool>().OrignalRotation;

            Eye.SetActive(false);

            IsActiveBrush = false;

            IsEyeBlink = true;


            OriginalPimpleRemover.SetActive(true);

            tp = SpaMaskScript.BrushType.None;
        }
        else if(tp == SpaMaskScript.BrushType.EyeBrowRemover)
        {
            for (int i = 0; i < PimpleRemoverTool.pimpleImg.Length; i++)
            {
                PimpleRemoverTool.pimpleImg[i].GetComponent<BoxCollider>().enabled = false;
            }
            for (int i = 0; i < EyeBrowRemoverTool.EyeBrowImage.Length; i++)
            {
                EyeBrowRemoverTool.EyeBrowImage[i].GetComponent<BoxCollider>().enabled = false;
            }

            EyeBrowRemover.GetComponent<RectTransform>().anchoredPosition = EyeBrowRemover.GetComponent<InventoryTool>().OrignalPos;
            EyeBrowRemover.transform.rotation = EyeBrowRemover.GetComponent<InventoryTool>().OrignalRotation;

            Eye.SetActive(false);

            IsActiveBrush = false;

            IsEyeBlink = true;

            OriginalEyeBrowRemover.SetActive(true);
            tp = SpaMaskScript.BrushType.None;
        }
        else if(tp == SpaMaskScript.BrushType.Cotton)
        {
            PowderTool.Instance.body.GetComponent<BoxCollider>().enabled = false;

            Cotton.GetComponent<RectTransform>().anchoredPosition = Cotton.GetComponent<InventoryTool>().OrignalPos;
            Cotton.transform.rotation = Cotton.GetComponent<InventoryTool>().OrignalRotation;

            Eye.SetActive(false);

            IsActiveBrush = false;

            IsEyeBlink = true;

            Cotton.transform.GetChild(0).gameObject.SetActive(false);
            OriginalCotton.SetActive(true);

            tp = SpaMaskScript.BrushType.None;
        }
    }//DeActiveBrush() ends

    // Update is called once per frame
    void Update()
    {

        // The reset flag is handled before the IsActiveBrush check, so the mask is cleared even
        // when no tool is held.
        if (PlayerManagment.IsSpaReset)
        {
            ResetImage();
            mask.sprite.texture.Apply();
            PlayerManagment.IsSpaReset = false;
        }

        if (!IsActiveBrush)
        {
            return;
        }

        // Only the Soap and Brush branches set pos; the other branches just move their tool.
        Vector2 pos = Vector2.zero;
        if (tp == SpaMaskScript.BrushType.Soap)
        {
            Vector3 OffPos = Soap.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition;

            // Subtracting half the screen size moves the origin to the screen centre. The child's
            // offset, scaled by ResoluationWiseSet.Instance.scal, is also subtracted, so the
            // child's point rather than the pivot sits under the cursor. For example, on 1920x1080
            // with the mouse at (960, 540) and a zero offset, the result is (0, 0).
            SoapPos.localPosition = new Vector3(-Screen.width / 2, -Screen.height / 2) + Input.mousePosition - OffPos * ResoluationWiseSet.Instance.scal;
            pos = SoapPos.anchoredPosition;
            Rds = Mathf.RoundToInt(soapRadius);
        }
        else if(tp == SpaMaskScript.BrushType.Shower)
        {
            // Tools that do not paint just follow the cursor, with no offset.
            ShowerPos.localPosition = new Vector3(-Screen.width / 2, -Screen.height / 2) + Input.mousePosition;
        }
        else if (tp == SpaMaskScript.BrushType.Brush)
        {
            Vector3 OffPos = Brush.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition;
            BrushPos.localPosition = new Vector3(-Screen.width / 2, -Screen.height / 2) + Input.mousePosition - OffPos * ResoluationWiseSet.Instance.scal;
            pos = BrushPos.anchoredPosition;
            Rds = Mathf.RoundToInt(maskRadius);
        }
        else if(tp == SpaMaskScript.BrushType.Steam)
        {
            SteamPos.localPosition = new Vector3(-Screen.width / 2, -Screen.height / 2) + Input.mousePosition;
        }
        else if(tp == SpaMaskScript.BrushType.PimpleRemover)
        {
            PimplePos.localPosition = new Vector3(-Screen.width / 2, -Screen.height / 2) + Input.mousePosition;
        }
        else if(tp == SpaMaskScript.BrushType.EyeBrowRemover)
        {
            EyeBrowPos.localPosition = new Vector3(-Screen.width / 2, -Screen.height / 2) + Input.mousePosition;
        }
        else if(tp == SpaMaskScript.BrushType.Cotton)
        {
            CottonPos.localPosition = new Vector3(-Screen.width / 2, -Screen.height / 2) + Input.mousePosition;
        }


        // pos is converted into the mask's local space, and the rounded result is used directly as
        // texture pixel coordinates; Apply runs on every frame a painting tool is held.
        if (tp == SpaMaskScript.BrushType.Soap || tp == SpaMaskScript.BrushType.Brush)
        {
            Vector2 localPos = Vector2.zero;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(mask.rectTransform, pos, Camera.main, out localPos);

            Circle(Mathf.RoundToInt(localPos.x), Mathf.RoundToInt(localPos.y), Rds);
            mask.sprite.texture.Apply();
        }


    }//Update() ends

    /// <summary>
    /// OriginalMask is read only for its pixel count. SetPixels on the whole texture needs that
    /// count to equal the mask texture's width times height, so both textures must share a size,
    /// and both must be readable. Callers must call Apply afterwards.
    /// </summary>
    public void ResetImage()
    {
        Color[] pix = OriginalMask.texture.GetPixels();
        for (int i = 0; i < pix.Length; i++)
        {
            pix[i] = Color.clear;
        }
        mask.sprite.texture.SetPixels(pix);
    } // ResetImage ends

    /// <summary>
    /// Fills a disc of radius r centred at (cx, cy) by copying pixels from the current tool's
    /// source texture at the same coordinates, so the painted area shows that source. For each
    /// column offset x, d is the rounded-up half height of the circle there, and each (x, y) is
    /// mirrored into all four quadrants. For r = 3: x = 0 gives d = 3, x = 1 gives ceil(2.83) = 3,
    /// x = 2 gives ceil(2.24) = 3, and x = 3 gives 0. Points on the axes are written twice.
    /// </summary>
    void Circle(int cx, int cy, int r)
    {

        for (x = 0; x <= r; x++)
        {
            d = (int)Mathf.Ceil(Mathf.Sqrt(r * r - x * x));

            // Any tool other than Soap or Brush writes nothing here, though the loops still run.
            for (y = 0; y <= d; y++)
            {
                if(tp == BrushType.Soap)
                {
                    px = cx + x;
                    nx = cx - x;
                    py = cy + y;
                    ny = cy - y;

                    mask.sprite.texture.SetPixel(px, py, OriginalMask.texture.GetPixel(px, py));

                    mask.sprite.texture.SetPixel(nx, py, OriginalMask.texture.GetPixel(nx, py));

                    mask.sprite.texture.SetPixel(px, ny, OriginalMask.texture.GetPixel(px, ny));

                    mask.sprite.texture.SetPixel(nx, ny, OriginalMask.texture.GetPixel(nx, ny));
                }else if (tp == BrushType.Brush)
                {
                    px = cx + x;
                    nx = cx - x;
                    py = cy + y;
                    ny = cy - y;

                    mask.sprite.texture.SetPixel(px, py, OriginalCreamMask.texture.GetPixel(px, py));

                    mask.sprite.texture.SetPixel(nx, py, OriginalCreamMask.texture.GetPixel(nx, py));

                    mask.sprite.texture.SetPixel(px, ny, OriginalCreamMask.texture.GetPixel(px, ny));

                    mask.sprite.texture.SetPixel(nx, ny, OriginalCreamMask.texture.GetPixel(nx, ny));
                }

            }

        }

    }//Circle Ends

    /// <summary>
    /// Invoke reschedules this every five seconds whether or not a blink runs, so the IsEyeBlink
    /// check repeats from Start on.
    /// </summary>
    public void EyeBlink()
    {
        if (IsEyeBlink)
        {
            StartCoroutine(EyeBlinking());
        }
        Invoke("EyeBlink", 5f);
    }//EyeBlink() Ends
    /// <summary>
    /// Two quick blinks lasting 0.5 s in total; each shows Eye for 0.15 s, and Eye is left hidden
    /// at the end.
    /// </summary>
    public IEnumerator EyeBlinking()
    {
        yield return new WaitForSeconds(0.1f);
        Eye.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        Eye.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        Eye.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        Eye.SetActive(false);
    }
}//Class Ends
