/*
 * Drives a dress-up doll screen with ten item slots: dress, back, bangles, bindi, earring, hair,
 * necklace, nose ring, tika and waist band. Each slot pairs a target Image on the doll with a
 * basement container, a template prefab and an array of selection buttons. On start it either
 * resets the selected indices held in PlayerManagment's static fields or restores the saved
 * indices as sprites from ArrayManager. Each Change method records the clicked index, spawns a
 * copy of its template over that button, reparents the copy to the slot's basement and hands it to
 * SelectedImageTransform.DelayScaling with the offset to the doll image and a slot name.
 * ActiveParticle accepts those same slot names, starts the slot's particle coroutine and clears
 * PlayerManagment.IsItemChange, the flag every Change method sets and checks so that only one
 * change is in flight at a time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AlneZo;

public class DollClothChanger : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake; if several instances exist, the one that woke last is the one reached
    /// through this static.
    /// </summary>
    public static DollClothChanger Instance;

    /// <summary>
    /// Each slot's Image shows the chosen item's sprite, and its first child must carry a
    /// ParticleSystem for the particle coroutines. The paired basement becomes the parent of the
    /// copy that the slot's Change method spawns.
    /// </summary>
    [Header("-----Dress-----")]
    public Image Dress;
    public GameObject DressBasement;

    [Header("-----Back-----")]
    public Image Back;
    public GameObject BackBasement;

    [Header("-----Bangles-----")]
    public Image Bangles;
    public GameObject BanglesBasement;

    [Header("-----Bindi-----")]
    public Image Bindi;
    public GameObject BindiBasement;

    [Header("-----Eairring-----")]
    public Image Earring;
    public GameObject EairringBasement;

    [Header("-----Hair-----")]
    public Image Hair;
    public GameObject HairBasement;

    [Header("-----NeckLess-----")]
    public Image NeckLess;
    public GameObject NeckLessBasement;


    [Header("-----NoseRing-----")]
    public Image NoseRing;
    public GameObject NoseRingBasement;

    [Header("-----Tika-----")]
    public Image Tika;
    public GameObject TikaBasement;

    [Header("-----Waist Band-----")]
    public Image WaistBand;
    public GameObject WaistBandBasement;

    [Header("-------------------------------------------------")]
    [Space]
    public GameObject dressprefabs;
    /// <summary>
    /// Indexed by the same dress index as ArrayManager.dressArray. Each entry's RectTransform is
    /// the button area used for the coordinate conversion, and its child 0 supplies the spawned
    /// copy's scale and local position.
    /// </summary>
    public GameObject[] dressButtonPos;

    [Header("-----------------------")]
    [Space]
    public GameObject backprefab;
    public GameObject[] backbuttonPos;

    [Header("-----------------------")]
    [Space]
    public GameObject banglesprefab;
    public GameObject[] banglesbuttonPos;

    [Header("-----------------------")]
    [Space]
    public GameObject bindiprefab;
    public GameObject[] bindibuttonPos;

    [Header("-----------------------")]
    [Space]
    public GameObject earringprefab;
    public GameObject[] earringbuttonPos;

    [Header("-----------------------")]
    [Space]
    public GameObject hairprefab;
    public GameObject[] hairbuttonPos;

    [Header("-----------------------")]
    [Space]
    public GameObject necklessprefab;
    public GameObject[] necklessbuttonPos;

    [Header("-----------------------")]
    [Space]
    public GameObject NoseRingprefab;
    public GameObject[] NoseRingbuttonPos;

    [Header("-----------------------")]
    [Space]
    public GameObject Tikaprefab;
    public GameObject[] TikabuttonPos;

    [Header("-----------------------")]
    [Space]
    public GameObject WaistBandprefab;
    public GameObject[] WaistBandbuttonPos;

    /// <summary>
    /// The canvas RectTransform's localPosition is used as the screen point in both conversions of
    /// every Change method. Only the difference of the two results is used, so the exact point
    /// matters less than the relative placement of the two rects.
    /// </summary>
    public Canvas myCanvas;

    /// <summary>
    /// Setting Instance in Awake makes it available before any Start runs, including this class's
    /// own.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // A reset puts dress, hair and back on index 0 and the optional items on -1, a value the
        // else branch skips when restoring sprites. No sprites are assigned in this branch, so the
        // doll keeps the sprites its Images already have in the scene.
        if (PlayerManagment.IsDressUpReset)
        {
            PlayerManagment.dressIndx = 0;
            PlayerManagment.hairIndx = 0;
            PlayerManagment.backIndx = 0;
            PlayerManagment.banglesIndx = -1;
            PlayerManagment.waistbandIndx = -1;

            PlayerManagment.necklessIndx = -1;
            PlayerManagment.BindiIndx = -1;
            PlayerManagment.NoseringIndx = -1;
            PlayerManagment.TikaIndx = -1;
            PlayerManagment.earringIndx = -1;

            // Clearing the in-flight flag means the first click after a reset is not blocked by a
            // change left unfinished earlier. IsJeans is cleared as well, as DressChange also
            // does.
            PlayerManagment.IsItemChange = false;
            PlayerManagment.IsJeans = false;

        }
        else
        {
            // Dress and hair are restored without a -1 check, so their saved indices must lie
            // inside dressArray and hairArray.
            Dress.sprite = ArrayManager.Instance.dressArray[PlayerManagment.dressIndx];
            Hair.sprite = ArrayManager.Instance.hairArray[PlayerManagment.hairIndx];
            // An optional item saved as -1 keeps whatever sprite its Image already shows.
            if (PlayerManagment.necklessIndx != -1)
            {
                NeckLess.sprite = ArrayManager.Instance.necklessArray[PlayerManagment.necklessIndx];
            }
            if (PlayerManagment.BindiIndx != -1)
            {
                Bindi.sprite = ArrayManager.Instance.BindiArray[PlayerManagment.BindiIndx];
            }
            if (PlayerManagment.NoseringIndx != -1)
            {
                NoseRing.sprite = ArrayManager.Instance.NoseRingArray[PlayerManagment.NoseringIndx];
            }
            if (PlayerManagment.TikaIndx != -1)
            {
                Tika.sprite = ArrayManager.Instance.TikaArray[PlayerManagment.TikaIndx];
            }
            if (PlayerManagment.earringIndx != -1)
            {
                Earring.sprite = ArrayManager.Instance.earringArray[PlayerManagment.earringIndx];
            }
            // Back is checked for -1 here, although a reset sets it to 0 rather than -1.
            if (PlayerManagment.backIndx != -1)
            {
                Back.sprite = ArrayManager.Instance.backArray[PlayerManagment.backIndx];
            }
            if (PlayerManagment.banglesIndx != -1)
            {
                Bangles.sprite = ArrayManager.Instance.banglesArray[PlayerManagment.banglesIndx];
            }

            if (PlayerManagment.waistbandIndx != -1)
            {
                WaistBand.sprite = ArrayManager.Instance.waistbandArray[PlayerManagment.waistbandIndx];
            }


        }
    }




    /// <summary>
    /// Called with a button index that selects both an entry of dressButtonPos and a sprite in
    /// dressArray. The guards run in order: the PhoenixNativeSystem gate returning false, a repeat
    /// of the current dress while the Dress image is active, and a change already in flight. Any
    /// guard that trips returns before any state changes.
    /// </summary>
    public void DressChange(int dreesIndex)
    {
        if (!PhoenixNativeSystem.Instance.NotPlayingUntilRateUs())
        {
            return;
        }
        // Reselecting the current dress goes through only when the Dress image is inactive, so the
        // same index can bring it back into view.
        if (PlayerManagment.dressIndx == dreesIndex && Dress.gameObject.activeSelf == true)
        {
            return;
        }
        if (PlayerManagment.IsItemChange)
        {
            return;
        }
        // The flag is set before any other work and stays set until ActiveParticle or a reset in
        // Start clears it. Until then, every Change method in this class returns early.
        PlayerManagment.IsItemChange = true;
        PlayerManagment.dressIndx = dreesIndex;
        PlayerManagment.IsJeans = false;

        // The template is edited before Instantiate so that the copy starts out with the new
        // sprite and scale.
        dressprefabs.GetComponent<Image>().sprite = ArrayManager.Instance.dressArray[PlayerManagment.dressIndx];
        // Scale is child 0's x scale times the resolution factor. For example, a child scale of
        // 0.8 and a factor of 1.25 give a uniform scale of 1.0; the y and z scales of the child
        // are ignored.
        dressprefabs.GetComponent<RectTransform>().localScale = Vector3.one * dressButtonPos[PlayerManagment.dressIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x * ResoluationWiseSet.Instance.scal;

        Vector2 preLocalpos;
        // The same screen point is converted into the button's local space here and into the Dress
        // image's local space next. For a point P, a button near screen (100, 200) and Dress near
        // (400, 300) with no rotation or scaling between them, the results are about P-(100,200)
        // and P-(400,300). Their difference, (300, 100), is the button-to-doll offset whatever P
        // is.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(dressButtonPos[PlayerManagment.dressIndx].GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out preLocalpos);

        Vector2 afterlocalPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(Dress.GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out afterlocalPos);

        // The copy is parented to the button first so that its scale and local position can be set
        // in the button's own space.
        GameObject dressCollection = Instantiate(dressprefabs);
        dressCollection.transform.SetParent(dressButtonPos[PlayerManagment.dressIndx].transform);
        dressCollection.SetActive(true);
        dressCollection.transform.localScale = Vector3.one * dressButtonPos[PlayerManagment.dressIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x * ResoluationWiseSet.Instance.scal;
        // Places the copy on the button's first child: a child at (30, -40) puts the copy at (30,
        // -40) inside the button. Adding Vector2.zero changes nothing, and the z coordinate
        // becomes 0.
        dressCollection.GetComponent<RectTransform>().localPosition = Vector2.zero + (new Vector2(dressButtonPos[PlayerManagment.dressIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.x, dressButtonPos[PlayerManagment.dressIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.y));

        // SetParent keeps the world position by default, so the copy stays over the button while
        // it now lives under the basement.
        dressCollection.transform.SetParent(DressBasement.transform);
        // The offset computed above travels with the copy. "Dress" is also one of the names that
        // ActiveParticle maps to a coroutine.
        dressCollection.GetComponent<SelectedImageTransform>().DelayScaling(preLocalpos - afterlocalPos, DressBasement, "Dress");
        SoundManager.Instance.PlaySound(SoundManager.Instance.ParticleSound, true, 1f);
    }

    /// <summary>
    /// Follows DressChange step for step for the hair slot. Unlike DressChange, a repeat of the
    /// current hair index always returns, whether or not the Hair image is active.
    /// </summary>
    public void HairChange(int hIndex)
    {
        if (!PhoenixNativeSystem.Instance.NotPlayingUntilRateUs())
        {
            return;
        }
        if (PlayerManagment.hairIndx == hIndex)
        {
            return;
        }
        if (PlayerManagment.IsItemChange)
        {
            return;
        }
        PlayerManagment.IsItemChange = true;
        PlayerManagment.hairIndx = hIndex;
        hairprefab.GetComponent<Image>().sprite = ArrayManager.Instance.hairArray[PlayerManagment.hairIndx];
        // Same scale rule as the dress copy: child 0's x scale times the resolution factor.
        hairprefab.GetComponent<RectTransform>().localScale = Vector3.one * hairbuttonPos[PlayerManagment.hairIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x * ResoluationWiseSet.Instance.scal;

        Vector2 preLocalpos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(hairbuttonPos[PlayerManagment.hairIndx].GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out preLocalpos);

        Vector2 afterlocalPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(Hair.GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out afterlocalPos);

        GameObject hairCollection = Instantiate(hairprefab);
        hairCollection.transform.SetParent(hairbuttonPos[PlayerManagment.hairIndx].transform);
        hairCollection.SetActive(true);
        hairCollection.transform.localScale = Vector3.one * hairbuttonPos[PlayerManagment.hairIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x * ResoluationWiseSet.Instance.scal;
        hairCollection.GetComponent<RectTransform>().localPosition = Vector2.zero + (new Vector2(hairbuttonPos[PlayerManagment.hairIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.x, hairbuttonPos[PlayerManagment.hairIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.y));

        hairCollection.transform.SetParent(HairBasement.transform);
        // "Hair" is the name ActiveParticle maps to HairParticle.
        hairCollection.GetComponent<SelectedImageTransform>().DelayScaling(preLocalpos - afterlocalPos, HairBasement, "Hair");
        SoundManager.Instance.PlaySound(SoundManager.Instance.ParticleSound, true, 1f);
    }

    /// <summary>
    /// Same flow as HairChange for the necklace slot, but without the PhoenixNativeSystem gate,
    /// which only DressChange and HairChange check. After a reset the stored index is -1, so the
    /// first pick, including index 0, passes the repeat check.
    /// </summary>
    public void NeckLessChange(int nIndex)
    {
        if (PlayerManagment.necklessIndx == nIndex)
        {
            return;
        }
        if (PlayerManagment.IsItemChange)
        {
            return;
        }
        PlayerManagment.IsItemChange = true;
        PlayerManagment.necklessIndx = nIndex;
        necklessprefab.GetComponent<Image>().sprite = ArrayManager.Instance.necklessArray[PlayerManagment.necklessIndx];
        necklessprefab.GetComponent<RectTransform>().localScale = Vector3.one * necklessbuttonPos[PlayerManagment.necklessIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x * ResoluationWiseSet.Instance.scal;


        Vector2 preLocalpos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(necklessbuttonPos[PlayerManagment.necklessIndx].GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out preLocalpos);

        Vector2 afterlocalPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(NeckLess.GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out afterlocalPos);

        GameObject necklessCollection = Instantiate(necklessprefab);
        necklessCollection.transform.SetParent(necklessbuttonPos[PlayerManagment.necklessIndx].transform);
        necklessCollection.SetActive(true);
        necklessCollection.transform.localScale = Vector3.one * necklessbuttonPos[PlayerManagment.necklessIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x * ResoluationWiseSet.Instance.scal;
        necklessCollection.GetComponent<RectTransform>().localPosition = Vector2.zero + (new Vector2(necklessbuttonPos[PlayerManagment.necklessIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.x, necklessbuttonPos[PlayerManagment.necklessIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.y));

        necklessCollection.transform.SetParent(NeckLessBasement.transform);
        // "Neckless" is the exact spelling ActiveParticle compares against; the name must match
        // character for character.
        necklessCollection.GetComponent<SelectedImageTransform>().DelayScaling(preLocalpos - afterlocalPos, NeckLessBasement, "Neckless");
        SoundManager.Instance.PlaySound(SoundManager.Instance.ParticleSound, true, 1f);
    }

    /// <summary>
    /// Same flow as NeckLessChange for the bindi slot, indexing bindibuttonPos and BindiArray with
    /// the same index.
    /// </summary>
    public void BindiChange(int nIndex)
    {
        if (PlayerManagment.BindiIndx == nIndex)
        {
            return;
        }
        if (PlayerManagment.IsItemChange)
        {
            return;
        }
        PlayerManagment.IsItemChange = true;
        PlayerManagment.BindiIndx = nIndex;
        bindiprefab.GetComponent<Image>().sprite = ArrayManager.Instance.BindiArray[PlayerManagment.BindiIndx];
        bindiprefab.GetComponent<RectTransform>().localScale = Vector3.one * bindibuttonPos[PlayerManagment.BindiIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x * ResoluationWiseSet.Instance.scal;



        Vector2 preLocalpos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(bindibuttonPos[PlayerManagment.BindiIndx].GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out preLocalpos);

        Vector2 afterlocalPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(Bindi.GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out afterlocalPos);

        GameObject bindiCollection = Instantiate(bindiprefab);
        bindiCollection.transform.SetParent(bindibuttonPos[PlayerManagment.BindiIndx].transform);
        bindiCollection.SetActive(true);

        bindiCollection.transform.localScale = Vector3.one * bindibuttonPos[PlayerManagment.BindiIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x * ResoluationWiseSet.Instance.scal;
        bindiCollection.GetComponent<RectTransform>().localPosition = Vector2.zero + (new Vector2(bindibuttonPos[PlayerManagment.BindiIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.x, bindibuttonPos[PlayerManagment.BindiIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.y));

        bindiCollection.transform.SetParent(BindiBasement.transform);
        // "Bindi" matches the ActiveParticle case that starts BindiParticle.
        bindiCollection.GetComponent<SelectedImageTransform>().DelayScaling(preLocalpos - afterlocalPos, BindiBasement, "Bindi");
        SoundManager.Instance.PlaySound(SoundManager.Instance.ParticleSound, true, 1f);
    }

    /// <summary>
    /// Same flow as NeckLessChange for the nose ring, with NoseringIndx as the shared index into
    /// NoseRingbuttonPos and NoseRingArray.
    /// </summary>
    public void NoseRingChange(int nIndex)
    {
        if (PlayerManagment.NoseringIndx == nIndex)
        {
            return;
        }
        if (PlayerManagment.IsItemChange)
        {
            return;
        }
        PlayerManagment.IsItemChange = true;
        PlayerManagment.NoseringIndx = nIndex;
        NoseRingprefab.GetComponent<Image>().sprite = ArrayManager.Instance.NoseRingArray[PlayerManagment.NoseringIndx];
        NoseRingprefab.GetComponent<RectTransform>().localScale = Vector3.one * NoseRingbuttonPos[PlayerManagment.NoseringIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x * ResoluationWiseSet.Instance.scal;

        Vector2 preLocalpos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(NoseRingbuttonPos[PlayerManagment.NoseringIndx].GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out preLocalpos);

        Vector2 afterlocalPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(NoseRing.GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out afterlocalPos);

        GameObject NoseRingCollection = Instantiate(NoseRingprefab);
        NoseRingCollection.transform.SetParent(NoseRingbuttonPos[PlayerManagment.NoseringIndx].transform);
        NoseRingCollection.SetActive(true);
        NoseRingCollection.transform.localScale = Vector3.one * NoseRingbuttonPos[PlayerManagment.NoseringIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x * ResoluationWiseSet.Instance.scal;
        NoseRingCollection.GetComponent<RectTransform>().localPosition = Vector2.zero + (new Vector2(NoseRingbuttonPos[PlayerManagment.NoseringIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.x, NoseRingbuttonPos[PlayerManagment.NoseringIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.y));

        NoseRingCollection.transform.SetParent(NoseRingBasement.transform);
        NoseRingCollection.GetComponent<SelectedImageTransform>().DelayScaling(preLocalpos - afterlocalPos, NoseRingBasement, "NoseRing");
        SoundManager.Instance.PlaySound(SoundManager.Instance.ParticleSound, true, 1f);
    }

    /// <summary>
    /// Same flow as NeckLessChange for the tika slot, with the resolution factor applied to the
    /// copy's scale.
    /// </summary>
    public void TikaChange(int nIndex)
    {
        if (PlayerManagment.TikaIndx == nIndex)
        {
            return;
        }
        if (PlayerManagment.IsItemChange)
        {
            return;
        }
        PlayerManagment.IsItemChange = true;
        PlayerManagment.TikaIndx = nIndex;
        Tikaprefab.GetComponent<Image>().sprite = ArrayManager.Instance.TikaArray[PlayerManagment.TikaIndx];
        Tikaprefab.GetComponent<RectTransform>().localScale = Vector3.one * TikabuttonPos[PlayerManagment.TikaIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x * ResoluationWiseSet.Instance.scal;


        Vector2 preLocalpos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(TikabuttonPos[PlayerManagment.TikaIndx].GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out preLocalpos);

        Vector2 afterlocalPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(Tika.GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out afterlocalPos);

        GameObject tikaCollection = Instantiate(Tikaprefab);
        tikaCollection.transform.SetParent(TikabuttonPos[PlayerManagment.TikaIndx].transform);
        tikaCollection.SetActive(true);
        tikaCollection.transform.localScale = Vector3.one * TikabuttonPos[PlayerManagment.TikaIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x * ResoluationWiseSet.Instance.scal;
        tikaCollection.GetComponent<RectTransform>().localPosition = Vector2.zero + (new Vector2(TikabuttonPos[PlayerManagment.TikaIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.x, TikabuttonPos[PlayerManagment.TikaIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.y));

        tikaCollection.transform.SetParent(TikaBasement.transform);
        tikaCollection.GetComponent<SelectedImageTransform>().DelayScaling(preLocalpos - afterlocalPos, TikaBasement, "Tika");
        SoundManager.Instance.PlaySound(SoundManager.Instance.ParticleSound, true, 1f);
    }

    /// <summary>
    /// Same flow as NeckLessChange for the earring slot, except that both scale assignments use
    /// only child 0's x scale, with no ResoluationWiseSet factor. A child scale of 0.8 gives a copy
    /// at 0.8 on every screen.
    /// </summary>
    public void EairringChange(int eIndex)
    {
        if (PlayerManagment.earringIndx == eIndex)
        {
            return;
        }
        if (PlayerManagment.IsItemChange)
        {
            return;
        }
        PlayerManagment.IsItemChange = true;
        PlayerManagment.earringIndx = eIndex;
        earringprefab.GetComponent<Image>().sprite = ArrayManager.Instance.earringArray[PlayerManagment.earringIndx];
        earringprefab.GetComponent<RectTransform>().localScale = Vector3.one * earringbuttonPos[PlayerManagment.earringIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x;

        Vector2 preLocalpos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(earringbuttonPos[PlayerManagment.earringIndx].GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out preLocalpos);

        Vector2 afterlocalPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(Earring.GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out afterlocalPos);

        GameObject earringCollection = Instantiate(earringprefab);
        earringCollection.transform.SetParent(earringbuttonPos[PlayerManagment.earringIndx].transform);
        earringCollection.SetActive(true);
        earringCollection.transform.localScale = Vector3.one * earringbuttonPos[PlayerManagment.earringIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x;
        earringCollection.GetComponent<RectTransform>().localPosition = Vector2.zero + (new Vector2(earringbuttonPos[PlayerManagment.earringIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.x, earringbuttonPos[PlayerManagment.earringIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.y));

        earringCollection.transform.SetParent(EairringBasement.transform);
        // "Earring" is the name that reaches EarringParticle, even though the basement field is
        // spelled EairringBasement.
        earringCollection.GetComponent<SelectedImageTransform>().DelayScaling(preLocalpos - afterlocalPos, EairringBasement, "Earring");
        SoundManager.Instance.PlaySound(SoundManager.Instance.ParticleSound, true, 1f);
    }

    /// <summary>
    /// Same flow as EairringChange for the back slot, also scaled without the resolution factor.
    /// After a reset the stored index is 0, so clicking back button 0 returns at the repeat check.
    /// </summary>
    public void BackChange(int eIndex)
    {
        if (PlayerManagment.backIndx == eIndex)
        {
            return;
        }
        if (PlayerManagment.IsItemChange)
        {
            return;
        }
        PlayerManagment.IsItemChange = true;
        PlayerManagment.backIndx = eIndex;
        backprefab.GetComponent<Image>().sprite = ArrayManager.Instance.backArray[PlayerManagment.backIndx];
        backprefab.GetComponent<RectTransform>().localScale = Vector3.one * backbuttonPos[PlayerManagment.backIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x;

        Vector2 preLocalpos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(backbuttonPos[PlayerManagment.backIndx].GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out preLocalpos);

        Vector2 afterlocalPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(Back.GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out afterlocalPos);

        GameObject backCollection = Instantiate(backprefab);
        backCollection.transform.SetParent(backbuttonPos[PlayerManagment.backIndx].transform);
        backCollection.SetActive(true);
        backCollection.transform.localScale = Vector3.one * backbuttonPos[PlayerManagment.backIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x;
        backCollection.GetComponent<RectTransform>().localPosition = Vector2.zero + (new Vector2(backbuttonPos[PlayerManagment.backIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.x, backbuttonPos[PlayerManagment.backIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.y));

        backCollection.transform.SetParent(BackBasement.transform);
        backCollection.GetComponent<SelectedImageTransform>().DelayScaling(preLocalpos - afterlocalPos, BackBasement, "Back");
        SoundManager.Instance.PlaySound(SoundManager.Instance.ParticleSound, true, 1f);
    }

    /// <summary>
    /// Same flow as EairringChange for bangles. The stored index starts at -1 after a reset, so any
    /// first pick passes the repeat check.
    /// </summary>
    public void BanglesChange(int eIndex)
    {
        if (PlayerManagment.banglesIndx == eIndex)
        {
            return;
        }
        if (PlayerManagment.IsItemChange)
        {
            return;
        }
        PlayerManagment.IsItemChange = true;
        PlayerManagment.banglesIndx = eIndex;
        banglesprefab.GetComponent<Image>().sprite = ArrayManager.Instance.banglesArray[PlayerManagment.banglesIndx];
        banglesprefab.GetComponent<RectTransform>().localScale = Vector3.one * banglesbuttonPos[PlayerManagment.banglesIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x;



        Vector2 preLocalpos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(banglesbuttonPos[PlayerManagment.banglesIndx].GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out preLocalpos);

        Vector2 afterlocalPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(Bangles.GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out afterlocalPos);

        GameObject banglesCollection = Instantiate(banglesprefab);
        banglesCollection.transform.SetParent(banglesbuttonPos[PlayerManagment.banglesIndx].transform);
        banglesCollection.SetActive(true);
        banglesCollection.transform.localScale = Vector3.one * banglesbuttonPos[PlayerManagment.banglesIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x;
        banglesCollection.GetComponent<RectTransform>().localPosition = Vector2.zero + (new Vector2(banglesbuttonPos[PlayerManagment.banglesIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.x, banglesbuttonPos[PlayerManagment.banglesIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.y));
        // The copy is reparented straight after being positioned; its world position is kept, as
        // in the other slots.
        banglesCollection.transform.SetParent(BanglesBasement.transform);
        banglesCollection.GetComponent<SelectedImageTransform>().DelayScaling(preLocalpos - afterlocalPos, BanglesBasement, "Bangles");
        SoundManager.Instance.PlaySound(SoundManager.Instance.ParticleSound, true, 1f);
    }


    /// <summary>
    /// Same flow as EairringChange for the waist band, with waistbandIndx indexing
    /// WaistBandbuttonPos and waistbandArray.
    /// </summary>
    public void waistbandChange(int eIndex)
    {
        if (PlayerManagment.waistbandIndx == eIndex)
        {
            return;
        }
        if (PlayerManagment.IsItemChange)
        {
            return;
        }
        PlayerManagment.IsItemChange = true;
        PlayerManagment.waistbandIndx = eIndex;
        WaistBandprefab.GetComponent<Image>().sprite = ArrayManager.Instance.waistbandArray[PlayerManagment.waistbandIndx];
        WaistBandprefab.GetComponent<RectTransform>().localScale = Vector3.one * WaistBandbuttonPos[PlayerManagment.waistbandIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x;



        Vector2 preLocalpos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(WaistBandbuttonPos[PlayerManagment.waistbandIndx].GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out preLocalpos);

        Vector2 afterlocalPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(WaistBand.GetComponent<RectTransform>(), myCanvas.GetComponent<RectTransform>().localPosition, Camera.main, out afterlocalPos);

        GameObject waistbandCollection = Instantiate(WaistBandprefab);
        waistbandCollection.transform.SetParent(WaistBandbuttonPos[PlayerManagment.waistbandIndx].transform);
        waistbandCollection.SetActive(true);
        waistbandCollection.transform.localScale = Vector3.one * WaistBandbuttonPos[PlayerManagment.waistbandIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x;
        waistbandCollection.GetComponent<RectTransform>().localPosition = Vector2.zero + (new Vector2(WaistBandbuttonPos[PlayerManagment.waistbandIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.x, WaistBandbuttonPos[PlayerManagment.waistbandIndx].transform.GetChild(0).gameObject.GetComponent<RectTransform>().localPosition.y));
        waistbandCollection.transform.SetParent(WaistBandBasement.transform);
        // "WaistBand" is the name ActiveParticle maps to WaistBandParticle.
        waistbandCollection.GetComponent<SelectedImageTransform>().DelayScaling(preLocalpos - afterlocalPos, WaistBandBasement, "WaistBand");
        SoundManager.Instance.PlaySound(SoundManager.Instance.ParticleSound, true, 1f);
    }






    /// <summary>
    /// Maps a slot name to its particle coroutine; the accepted names are the ones the Change
    /// methods pass to DelayScaling. The comparisons are exact and case-sensitive, and an unmatched
    /// name starts nothing.
    /// </summary>
    public void ActiveParticle(string partType)
    {
        if (partType == "Dress")
        {
            StartCoroutine(DressParticle());
        }
        else if (partType == "Hair")
        {
            StartCoroutine(HairParticle());
        }
        else if (partType == "Back")
        {
            StartCoroutine(BackParticle());
        }
        else if (partType == "Bangles")
        {
            StartCoroutine(BanglesParticle());
        }
        else if (partType == "WaistBand")
        {
            StartCoroutine(WaistBandParticle());
        }
        else if (partType == "Neckless")
        {
            StartCoroutine(NecklessParticle());
        }
        else if (partType == "Bindi")
        {
            StartCoroutine(BindiParticle());
        }
        else if (partType == "NoseRing")
        {
            StartCoroutine(NoseringParticle());
        }
        else if (partType == "Tika")
        {
            StartCoroutine(TikaParticle());
        }
        else if (partType == "Earring")
        {
            StartCoroutine(EarringParticle());
        }
        // The in-flight flag is cleared for every name, matched or not, and before any coroutine's
        // effect has run. A new change can therefore start while a particle effect is still
        // pending.
        PlayerManagment.IsItemChange = false;
    }

    /// <summary>
    /// A zero-second wait still suspends the coroutine, so the effect runs after ActiveParticle has
    /// returned. It then activates the Dress image's first child and plays its ParticleSystem; the
    /// dress slot has no index-0 exception.
    /// </summary>
    IEnumerator DressParticle()
    {
        yield return new WaitForSeconds(0);
        Dress.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        Dress.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Same as DressParticle for hair, which likewise always plays whatever the index is.
    /// </summary>
    IEnumerator HairParticle()
    {
        yield return new WaitForSeconds(0);
        Hair.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        Hair.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Index 0 is treated as the choice with no effect: the first child is switched off instead of
    /// played, which also hides any particle left running from an earlier pick. Any other index
    /// turns the child on and plays it.
    /// </summary>
    IEnumerator NecklessParticle()
    {
        yield return new WaitForSeconds(0);
        if (PlayerManagment.necklessIndx == 0)
        {
            NeckLess.gameObject.transform.GetChild(0).gameObject.SetActive(false);

        }
        else
        {
            NeckLess.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            NeckLess.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        }

    }

    /// <summary>
    /// Same index-0 rule as NecklessParticle, applied to the Bindi image's first child.
    /// </summary>
    IEnumerator BindiParticle()
    {
        yield return new WaitForSeconds(0);
        if (PlayerManagment.BindiIndx == 0)
        {
            Bindi.gameObject.transform.GetChild(0).gameObject.SetActive(false);

        }
        else
        {
            Bindi.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            Bindi.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        }
    }

    /// <summary>
    /// Same index-0 rule for the nose ring, reading NoseringIndx after the wait, so it uses the
    /// value current at that moment.
    /// </summary>
    IEnumerator NoseringParticle()
    {
        yield return new WaitForSeconds(0);
        if (PlayerManagment.NoseringIndx == 0)
        {
            NoseRing.gameObject.transform.GetChild(0).gameObject.SetActive(false);

        }
        else
        {
            NoseRing.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            NoseRing.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        }

    }

    /// <summary>
    /// Same index-0 rule for the tika's particle child.
    /// </summary>
    IEnumerator TikaParticle()
    {
        yield return new WaitForSeconds(0);
        if (PlayerManagment.TikaIndx == 0)
        {
            Tika.gameObject.transform.GetChild(0).gameObject.SetActive(false);

        }
        else
        {
            Tika.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            Tika.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        }

    }

    /// <summary>
    /// Same index-0 rule for the earring's particle child.
    /// </summary>
    IEnumerator EarringParticle()
    {
        yield return new WaitForSeconds(0);
        if (PlayerManagment.earringIndx == 0)
        {
            Earring.gameObject.transform.GetChild(0).gameObject.SetActive(false);

        }
        else
        {
            Earring.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            Earring.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        }
    }

    /// <summary>
    /// Same index-0 rule for back. Since a reset sets backIndx to 0, picking back 0 later leaves
    /// its particle child switched off.
    /// </summary>
    IEnumerator BackParticle()
    {
        yield return new WaitForSeconds(0);
        if (PlayerManagment.backIndx == 0)
        {
            Back.gameObject.transform.GetChild(0).gameObject.SetActive(false);

        }
        else
        {
            Back.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            Back.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        }
    }

    /// <summary>
    /// Same index-0 rule for the bangles' particle child.
    /// </summary>
    IEnumerator BanglesParticle()
    {
        yield return new WaitForSeconds(0);
        if (PlayerManagment.banglesIndx == 0)
        {
            Bangles.gameObject.transform.GetChild(0).gameObject.SetActive(false);

        }
        else
        {
            Bangles.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            Bangles.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        }
    }

    /// <summary>
    /// Same index-0 rule for the waist band, the last of the particle coroutines that
    /// ActiveParticle can start.
    /// </summary>
    IEnumerator WaistBandParticle()
    {
        yield return new WaitForSeconds(0);
        if (PlayerManagment.waistbandIndx == 0)
        {
            WaistBand.gameObject.transform.GetChild(0).gameObject.SetActive(false);

        }
        else
        {
            WaistBand.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            WaistBand.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        }
    }

}
