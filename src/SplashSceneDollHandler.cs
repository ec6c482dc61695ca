/*
 * Dresses a doll from one outfit and makes it blink. Start applies a dollcloth entry to the Image
 * slots and starts a blink loop that repeats every five seconds. DollCloth holds the sprites for
 * one outfit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SplashSceneDollHandler : MonoBehaviour
{
    #region PUBLIC_VARIABLES
    public GameObject Eye;
    public Image Dress;
    public Image Hair;
    public Image NeckLess;
    public Image Bindi;
    public Image Nosering;
    public Image Tika;
    public Image Back;
    public Image Earring;
    public Image RLens;
    public Image LLens;
    public Image Chicks;
    public Image EyeBack;
    public Image Lipstick;
    //[--------DollCloth------]
    [Header("--------DollCloth------")]
    [Space]
    public bool IsTest;
    public int TestIndex;
    public DollCloth[] dollcloth;
    #endregion
    #region PRIVATE_METHODS
    void Start()
    {
        EyeBlink();
        DressChange();
    }

    /// <summary>
    /// With IsTest off, TestIndex is replaced by Random.Range(0, dollcloth.Length), which excludes
    /// the maximum, so 4 outfits give 0 to 3; with IsTest on, the inspector value is used. An empty
    /// array or an out-of-range index throws. Both lenses get the same sprite.
    /// </summary>
    public void DressChange()
    {
        if (!IsTest)
        {
            TestIndex = Random.Range(0, dollcloth.Length);
        }
        Dress.sprite = dollcloth[TestIndex].Dress;
        Hair.sprite = dollcloth[TestIndex].Hair;
        NeckLess.sprite = dollcloth[TestIndex].Neckless;
        Bindi.sprite = dollcloth[TestIndex].Bindi;
        Nosering.sprite = dollcloth[TestIndex].Nosering;
        Tika.sprite = dollcloth[TestIndex].Tika;
        Back.sprite = dollcloth[TestIndex].Back;
        Earring.sprite = dollcloth[TestIndex].Earring;
        Chicks.sprite = dollcloth[TestIndex].Chicks;
        EyeBack.sprite = dollcloth[TestIndex].Eyeback;
        Lipstick.sprite = dollcloth[TestIndex].Lips;
        RLens.sprite = LLens.sprite = dollcloth[TestIndex].Lens;


    }
    /// <summary>
    /// Starts one blink and re-invokes itself by name after 5 s, so a blink begins every five
    /// seconds.
    /// </summary>
    public void EyeBlink()
    {
        StartCoroutine(EyeBlinking());
        Invoke("EyeBlink", 5);
    }
    /// <summary>
    /// Takes 0.5 s (0.1 + 0.15 + 0.1 + 0.15): Eye shows twice for 0.15 s and ends inactive.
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
    #endregion
}

#region STRUCT_DEFINITION
[System.Serializable]
public struct DollCloth
{
    public string SequenceName;
    public Sprite Dress;
    public Sprite Hair;
    public Sprite Neckless;
    public Sprite Bindi;
    public Sprite Nosering;
    public Sprite Tika;
    public Sprite Back;
    public Sprite Earring;
    public Sprite Lens;
    public Sprite Chicks;
    public Sprite Lips;
    public Sprite Eyeback;
}
#endregion
