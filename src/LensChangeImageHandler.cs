/*
 * Shows the chosen contact lens sprite on both eyes and animates the lens panel's scrollbar. The
 * selected index lives in PlayerManagment.LensIndex: Awake restores it on load unless a makeup
 * reset hides both lenses, and ChangeImageTool sets it, plays each lens's child particle effect
 * and plays a sound. Opening the panel resets the scrollbar to 0 and raises
 * PlayerManagment.IsLensScroll, which Update uses to ease the scrollbar up to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LensChangeImageHandler : MonoBehaviour
{
    public static LensChangeImageHandler Instance;
    public Image RLens, LLens;
    public GameObject LensPanel;
    public Scrollbar LensScrollbar;
    /// <summary>
    /// Allows the scroll animation once per opening. Update re-arms it whenever the panel is
    /// hidden.
    /// </summary>
    private bool IsLensPanel = true;

    private void Awake()
    {
        Instance = this;
        if (PlayerManagment.IsMakeUpReset)
        {
            ResetImage();
        }
        else
        {
            if (PlayerManagment.LensIndex != -1)
            {
                RLens.sprite = ArrayManager.Instance.LensArray[PlayerManagment.LensIndex];
                LLens.sprite = ArrayManager.Instance.LensArray[PlayerManagment.LensIndex];
            }
        }
    }

    public void ResetImage()
    {
        RLens.gameObject.SetActive(false);
        LLens.gameObject.SetActive(false);
    }

    public void OpenLensPanel()
    {
        LensPanel.SetActive(true);
        if (IsLensPanel)
        {
            IsLensPanel = false;
            StartCoroutine(LensScroballValue());
        }
    }


    void Update()
    {
        if (PlayerManagment.IsLensScroll)
        {
            // Lerp toward 1 never arrives exactly, so the 0.99999 threshold ends the easing. At a
            // deltaTime of 0.016 the factor is 0.16, so the first frame from 0 reaches 0.16.
            LensScrollbar.value = Mathf.Lerp(LensScrollbar.value, 1.0f, Time.deltaTime * 10);
            if (LensScrollbar.value >= 0.99999)
            {
                PlayerManagment.IsLensScroll = false;
            }
        }
        if (!LensPanel.activeSelf)
        {
            IsLensPanel = true;
        }

    }
    public void ChangeImageTool(int imageIndex)
    {
        // Picking the current lens again does nothing, so the particles and sound do not replay.
        if (PlayerManagment.LensIndex != imageIndex)
        {
            PlayerManagment.LensIndex = imageIndex;
            RLens.gameObject.SetActive(true);
            LLens.gameObject.SetActive(true);
            RLens.sprite = LLens.sprite = ArrayManager.Instance.LensArray[PlayerManagment.LensIndex];
            RLens.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            LLens.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            RLens.gameObject.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Play();
            LLens.gameObject.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Play();   
            AlneZo.SoundManager.Instance.PlaySound(AlneZo.SoundManager.Instance.ParticleSound);
        }
    }
    IEnumerator LensScroballValue()
    {
        // Defers the reset by one yield, after which Update starts easing the scrollbar.
        yield return new WaitForSeconds(0.0f);
        LensScrollbar.value = 0.0f;
        PlayerManagment.IsLensScroll = true;
    }

}
