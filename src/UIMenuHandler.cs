/*
 * Handles the in-game menu: its open and close animation, scene navigation, resets, and the home,
 * more-games and rating requests. It also handles the music and sound toggles and screenshots. The
 * navigation, toggle and screenshot handlers share a click guard in CommonScript: when
 * IsButtonClickEnable reports true they return, and otherwise they call SetButtonClickEnable
 * before acting. Before each scene load, PlayerManagment flags are set for the next scene. The
 * home, reset, more-games and rating clicks only set NativeType and call
 * MobileNativeRequest.NativeRequest.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AlneZo;

public class UIMenuHandler : MonoBehaviour
{
		public static UIMenuHandler Instance;
		public GameObject MenuOpenButton;
		public Image Musictoggle, Soundtoggle;
		public Sprite BT_Music_Off, BT_Music_On, BT_Sound_Off, BT_Sound_On;
		/// <summary>
		/// This scene name is saved by ResetButtonClick and loaded by ResetButtonDone, so
		/// ResetButtonDone relies on ResetButtonClick having run first.
		/// </summary>
		private string _resetScene;

		void Awake ()
		{
				Instance = this;
		}
		void Start ()
		{
				CommonScript.Instance.ResetButtonClickPress ();
				// Plays UIMenu_Panel_Close at half speed when the scene starts. The click handlers
				// below use a speed of 1.2.
				MenuOpenButton.GetComponent<Animator> ().enabled = true;
				MenuOpenButton.GetComponent<Animator> ().speed = 0.5f;
				MenuOpenButton.GetComponent<Animator> ().Play ("UIMenu_Panel_Close");

				if (SoundManager.Instance.IsMusicOff ()) {
						Musictoggle.sprite = BT_Music_Off;
				} else {
						Musictoggle.sprite = BT_Music_On;
				}
				if (SoundManager.Instance.IsMuted ()) {
						Soundtoggle.sprite = BT_Sound_Off;
				} else {
						Soundtoggle.sprite = BT_Sound_On;
				}


		}
		public void MenuOpenClick () 
		{ 
				// With default Animator settings, deactivating and then reactivating the object
				// restarts its Animator from its default state. The speed is then raised to 1.2.
				MenuOpenButton.SetActive (false);
				MenuOpenButton.SetActive (true); 
				MenuOpenButton.GetComponent<Animator> ().speed = 1.2f;
				MenuOpenButton.GetComponent<Animator> ().enabled = true;
		}
		public void MenuCloseClick () 
		{ 
				MenuOpenButton.GetComponent<Animator> ().speed = 1.2f;
				MenuOpenButton.GetComponent<Animator> ().Play ("UIMenu_Panel_Close");
		}
		public  void PrivousButtonClick (string privousScene)
		{
				// This flag is cleared before the click guard check, so it is cleared even when
				// the click is ignored.
				PlayerManagment.isThisTimeSkipRating = false;

				if (CommonScript.Instance.IsButtonClickEnable()) {
						return;
				}
				CommonScript.Instance.SetButtonClickEnable ();
				PlayerManagment.IsMakeUpReset = false;
				PlayerManagment.IsDressUpReset = false;
				PlayerManagment.IsSpaReset = false;
				// Going back clears all three reset flags and sets IsPrivousSceneLoad.
				// NextButtonClick does the opposite, setting a reset flag for its target scene.
				PlayerManagment.IsPrivousSceneLoad = true;
				PlayerManagment.isSceneChange = true;
				PhoenixAds.Instance.AlternativeInterstitialAds (false);
				SceneManager.LoadScene (privousScene);
				
		}
		
		public void NextButtonClick (string nextScene)
		{
				PlayerManagment.isThisTimeSkipRating = false;

				if (CommonScript.Instance.IsButtonClickEnable()) {
						return;
				}
				CommonScript.Instance.SetButtonClickEnable ();
				MenuOpenButton.GetComponent<Animator> ().Play ("UIMenu_Panel_Close");
				// IsMakeUpReset is cleared first and set again only when the target is
				// MakeUpScene. IsDressUpReset and IsSpaReset are not cleared here.
				PlayerManagment.IsMakeUpReset = false;
				// The target is compared by name against the SceneNames enum. Entering DressUp
				// also resets its button index to 0. Entering MakeUp sets LensIndex to -1, which
				// SetAllImageToDoll treats as no lens.
				if (nextScene == PlayerManagment.SceneNames.DressUpScene.ToString()) {
					PlayerManagment.DressUpButtonSelectedIndex = 0;
					PlayerManagment.IsDressUpReset = true;
			} else if (nextScene == PlayerManagment.SceneNames.MakeUpScene.ToString()) {
					PlayerManagment.IsMakeUpReset = true;
					PlayerManagment.LensIndex = -1;
			} else if (nextScene == PlayerManagment.SceneNames.SpaScene.ToString()) {
					PlayerManagment.IsSpaReset = true;
			}
					
				PlayerManagment.IsPrivousSceneLoad = false;
				PlayerManagment.isSceneChange = true;
				PhoenixAds.Instance.AlternativeInterstitialAds (false);
				SceneManager.LoadScene (nextScene);
		}

		public void HomeButtonClick()
		{
				PlayerManagment.NativeType = PlayerManagment.NativePopType.GoHome;
				MobileNativeRequest.NativeRequest ();
		}

		public void HomeButtonDone()
		{
		
				PlayerManagment.isThisTimeSkipRating = false;
				MenuOpenButton.GetComponent<Animator> ().Play ("UIMenu_Panel_Close");
				// Going home sets IsMakeUpReset, leaves the other reset flags and
				// IsPrivousSceneLoad unchanged, and uses no click guard.
				PlayerManagment.IsMakeUpReset = true;
				PlayerManagment.isSceneChange = true;
				PhoenixAds.Instance.AlternativeInterstitialAds (false);
				SceneManager.LoadScene(PlayerManagment.SceneNames.SplashScene.ToString ());
		}
		public void ResetButtonClick (string resetScene)
		{
				_resetScene = resetScene;
				PlayerManagment.NativeType = PlayerManagment.NativePopType.ResetPage;
				MobileNativeRequest.NativeRequest ();
		}

		public void ResetButtonDone ()
		{
		
				MenuOpenButton.GetComponent<Animator> ().Play ("UIMenu_Panel_Close");
				if(SceneManager.GetActiveScene().name==PlayerManagment.SceneNames.SpaScene.ToString()){
					PlayerManagment.SpaSelectedIndex = 0;
					PlayerManagment.IsSpaReset = true;
					SpaMaskScript.Instance.ResetImage();
					// Texture2D.Apply uploads pixel edits made in memory to the GPU. Each make-up
					// draw layer below is reset and then applied the same way.
					SpaMaskScript.Instance.mask.sprite.texture.Apply();

				}else if(SceneManager.GetActiveScene().name==PlayerManagment.SceneNames.MakeUpScene.ToString()){
					PlayerManagment.LensIndex = -1;
					PlayerManagment.MakeUpSelectedIndex = 0;
					PlayerManagment.IsMakeUpReset = true;
					LensChangeImageHandler.Instance.ResetImage();
					ChicksDraw.Instance.ResetImage();
					ChicksDraw.Instance.ChicksImage.sprite.texture.Apply();
						
					EyeShadowDraw.Instance.ResetImage();
					EyeShadowDraw.Instance.EyeShadowImage.sprite.texture.Apply();
						
					EyeLinerDraw.Instance.ResetImage();
					EyeLinerDraw.Instance.EyeLinerImage.sprite.texture.Apply();
						
					LipsTickDraw.Instance.ResetImage();
					LipsTickDraw.Instance.LipsTickImage.sprite.texture.Apply();
				
				}else if(SceneManager.GetActiveScene().name==PlayerManagment.SceneNames.DressUpScene.ToString()){
					PlayerManagment.DressUpSelectedIndex = 0;
					PlayerManagment.DressUpButtonSelectedIndex=0;
					PlayerManagment.IsDressUpReset = true;
				}
				PlayerManagment.IsPrivousSceneLoad = false;
				PhoenixAds.Instance.AlternativeInterstitialAds (false);
				SceneManager.LoadScene (_resetScene);
		
		}
		public  void MoreGamesButtonClick ()
		{
				MenuOpenButton.GetComponent<Animator> ().Play ("UIMenu_Panel_Close");
				PlayerManagment.NativeType = PlayerManagment.NativePopType.MoreGamesShow;
				MobileNativeRequest.NativeRequest ();
				
		}
    
		public void RateUsButtonClick ()
		{
				// Without an internet connection the click does nothing, not even closing the
				// menu.
				if(!CommonScript.Instance.IsInternetConnected())
				{
						return; 
				}
				MenuOpenButton.GetComponent<Animator> ().Play ("UIMenu_Panel_Close");
				PlayerManagment.NativeType = PlayerManagment.NativePopType.RatingButton;
				MobileNativeRequest.NativeRequest();

		}
				
		/// <summary>
		/// When IsStart is true, the icon is only refreshed from the current music state. When it
		/// is false, the music is toggled first. The guard is set on entry and
		/// ResetButtonClickPress is called on exit.
		/// </summary>
		public void MusicButtonClick (bool IsStart)
		{
				if (CommonScript.Instance.IsButtonClickEnable ()) {
						return;
				} else {
						CommonScript.Instance.SetButtonClickEnable ();
						if (IsStart == false) {
								SoundManager.Instance.ToggleMusic ();
						}
						if (SoundManager.Instance.IsMusicOff ()) {
								Musictoggle.sprite = BT_Music_Off;
						} else {
								Musictoggle.sprite = BT_Music_On;
						}
						CommonScript.Instance.ResetButtonClickPress ();
				}
		
		}
		
		/// <summary>
		/// Follows the same pattern as MusicButtonClick, for the mute state.
		/// </summary>
		public void SoundButtonClick (bool IsStart)
		{
				if (CommonScript.Instance.IsButtonClickEnable ()) {
						return;
				} else {
						CommonScript.Instance.SetButtonClickEnable ();
						if (IsStart == false) {
								SoundManager.Instance.ToggleMute ();
						}
						if (SoundManager.Instance.IsMuted ()) {
								Soundtoggle.sprite = BT_Sound_Off;
						} else {
								Soundtoggle.sprite = BT_Sound_On;
						}
						CommonScript.Instance.ResetButtonClickPress ();
				}

		}
		
		public void ScreenShotButtonClick ()
		{
				if (CommonScript.Instance.IsButtonClickEnable ()) {
						return;
				} else {
						CommonScript.Instance.SetButtonClickEnable ();
						SoundManager.Instance.PlaySound (SoundManager.Instance.ScreenShotSound, true, 1.0f);
						// In ReadyScene, ads are removed and PinchZoomPan's canvas is switched to
						// ScreenSpaceCamera before the capture. In MakeUpScene, the lens panel is
						// hidden first if it is shown. Unlike the music and sound handlers, this
						// method does not call ResetButtonClickPress.
						if (SceneManager.GetActiveScene ().name == PlayerManagment.SceneNames.ReadyScene.ToString ()) {
								PhoenixAds.Instance.RemoveAds ();
								PinchZoomPan.Instance.canvas.renderMode = RenderMode.ScreenSpaceCamera;
								ScreenShotAndShare.Instance.Screenshot ();
						}
						else if (SceneManager.GetActiveScene ().name == PlayerManagment.SceneNames.MakeUpScene.ToString ()) {
								if(LensChangeImageHandler.Instance.LensPanel.activeSelf==true){
										LensChangeImageHandler.Instance.LensPanel.SetActive(false);
								}
								ScreenShotAndShare.Instance.Screenshot ();
						}
						else {
								ScreenShotAndShare.Instance.Screenshot ();
						}
						PhoenixAds.Instance.AlternativeInterstitialAds (false);
				}
		}
}
