/*
 * Decides when and where banner and interstitial ads appear by mediating between Google Mobile Ads
 * (through GoogleAdsScript) and Audience Network (through FacebookAdsScript). The behaviour is
 * driven by flags in PhoenixAdsModel, counters and timestamps in PlayerManagment, and values
 * persisted through DatabaseScript. Times are stored as DateTime tick counts in strings and
 * compared in seconds against configurable thresholds. Each show call first passes a set of gates:
 * ads enabled, time since install, an ad-free window after an interstitial click, and the interval
 * since the last interstitial. It then picks a network by priority, load state and country filter,
 * and requests fresh ads when none is ready.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using AudienceNetwork;
using UnityEngine.SceneManagement;
using System.Linq;

namespace AlneZo
{
    /// <summary>
    /// Meant to live as one persistent object reached through Instance. Remote data updates refresh
    /// PhoenixAdsModel while the component is enabled.
    /// </summary>
    public class PhoenixAds : MonoBehaviour
    {

        /// <summary>
        /// Audience Network banner view that is disposed on application pause if it is set.
        /// </summary>
        AdView adView;
        /// <summary>
        /// Set only by the first Awake that runs while PlayerManagment.IsOneTimeAdsLoad is still
        /// false. A later copy of this component leaves it unchanged.
        /// </summary>
        public static PhoenixAds Instance;
        /// <summary>
        /// Selects the Android test ad unit ids in CurrentAdsId instead of the live ones.
        /// </summary>
        public bool IsTest = true;
        /// <summary>
        /// Type of Ads You Are Using
        /// </summary>
        public enum AdsType
        {
            Banner,
            Interstitial,
            Video,
            AppId,
        }

        /// <summary>
        /// Check What Type Of Ads Currently Using
        /// </summary>
        /// <param name="tp"></param>
        /// <returns></returns>
        public string CurrentAdsId(AdsType tp)
        {
            
            // Stays empty for any type without a case below.
            string result = string.Empty;

       
            // Only Banner and Interstitial are mapped. Video and AppId fall through and return an
            // empty string.
            switch (tp)
            {
                case AdsType.Banner:
                    result = IsTest ? PhoenixAdsModel.Google_Test_Android_BannerId : PhoenixAdsModel.Google_BannerId;
                        break;
                case AdsType.Interstitial:
                    result = IsTest ? PhoenixAdsModel.Google_Test_Android_InterstrialId : PhoenixAdsModel.Google_InterstrialId;
                        break;
               
               
            }
            

            return result;
        }
        void OnEnable()
        {   
            // Paired with the unsubscribe in OnDisable so a disabled or destroyed component is not
            // left attached to the static event.
            APIScript.DataUpdated += APIScript_DataUpdated;
        } 

        private void APIScript_DataUpdated(bool isUpdated)
        {
            // The model is reloaded only when the update reports success. A failed update keeps
            // the previous ids and flags.
            if (isUpdated)
                PhoenixAdsModel.SetData();
        }

        void OnDisable()
        {
            APIScript.DataUpdated -= APIScript_DataUpdated;
        }
        /// <summary>
        /// Remove All Ads
        /// </summary>
        public void RemoveAds()
        {
            // Removes the banner from both networks, so no banner stays visible whichever one
            // showed it.
            GoogleAdsScript.DestroyBannerAd();
            FacebookAdsScript.Instance.DestroyBannerAd();

        }

        /// <summary>
        /// Change Google Banner Ads Position
        /// </summary>
        /// <param name="bannerAdPosition"></param>
        public void ChangeGoogleBannerAds(GoogleMobileAds.Api.AdPosition bannerAdPosition)
        {
            // The static position is stored before ShowBanner, so the banner is shown at the new
            // position.
            GoogleAdsScript.bannerPosition = bannerAdPosition;
            GoogleAdsScript.Instance.ShowBanner();
        }
        /// <summary>
        /// change Facebook Banner Ads position
        /// </summary>
        /// <param name="bannerAdPosition"></param>
        public void ChangeFacebookBannerAds(AudienceNetwork.AdPosition bannerAdPosition)
        {
            // Only records the position. Nothing is shown here, so the new position applies when
            // the Audience Network banner is next shown.
            FacebookAdsScript.bannerPosition = bannerAdPosition;
        }

        /// <summary>
        /// Show Banner Ads
        /// </summary>
        public void ShowBanner()
        {
            // The banner is shown only when ads are enabled for the player and by the admin, no
            // ad-free window is running, and the minimum-time check passes.
            if (PlayerManagment.IsAdsShow && PlayerManagment.IsAdminAdsShow
                && !AdblockDeactived()
                && BannerAdsMinmumTime()
                )
            {
                
                // Whichever way these flags are set, the paths that show anything go through
                // GoogleBannerAds. With both flags true, the banner also needs the package check
                // to succeed.
                if (PhoenixAdsModel.Is_FbPriority)
                {
                    if (PhoenixAdsModel.Is_FbTesting)
                    {
                        if (MarketingScript.checkClickPackageAppIsPresent())
                        {
                            GoogleBannerAds();
                        }
                        else
                        { 
                          }
                    }
                    else
                        GoogleBannerAds();
                }
                else
                    GoogleBannerAds();

            }
            else
            {
                // When a gate fails, the call is retried after 60 seconds, and this repeats every
                // minute until a gate pass. Invoke finds the method by its string name, so
                // renaming ShowBanner breaks the retry without a compile error.
                Invoke("ShowBanner", 60);
            }
        }
        /// <summary>
        /// Banner Ads Show On Which Minimum Time
        /// </summary>
        /// <returns></returns>
        bool BannerAdsMinmumTime()
        {
                // Always passes, so banner gating rests on the other three conditions in
                // ShowBanner.
                return true;
        }

        /// <summary>
        /// banner ads show
        /// </summary>
        public void GoogleBannerAds()
        {
            // Placement depends on the active scene. SplashScene uses the top, SceneSelection and
            // ReadyScene use the bottom, and the spa, make-up and dress-up scenes remove banners.
            // Any other scene leaves the banner unchanged.
            if (SceneManager.GetActiveScene().name == PlayerManagment.SceneNames.SplashScene.ToString())
            {
                ChangeGoogleBannerAds(GoogleMobileAds.Api.AdPosition.Top);
            }
            else if (SceneManager.GetActiveScene().name == PlayerManagment.SceneNames.SceneSelection.ToString())
            {
                ChangeGoogleBannerAds(GoogleMobileAds.Api.AdPosition.Bottom);
            }
            else if (SceneManager.GetActiveScene().name == PlayerManagment.SceneNames.ReadyScene.ToString())
            {
                ChangeGoogleBannerAds(GoogleMobileAds.Api.AdPosition.Bottom);
            }
            else if (SceneManager.GetActiveScene().name == PlayerManagment.SceneNames.SpaScene.ToString()
              || SceneManager.GetActiveScene().name == PlayerManagment.SceneNames.MakeUpScene.ToString()
               || SceneManager.GetActiveScene().name == PlayerManagment.SceneNames.DressUpScene.ToString())
            {
                RemoveAds();
            }
        }

        void Awake()
        {

            // The static flag lets only the first instance register itself and survive scene
            // loads. Copies created when a scene is reloaded do not replace Instance.
            if (!PlayerManagment.IsOneTimeAdsLoad)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                PlayerManagment.IsOneTimeAdsLoad = true;

            }
        }

        /// <summary>
        /// Dispose the ad view
        /// </summary>
        /// <param name="pause"></param>
        void OnApplicationPause(bool pause)
        {
            // The pause argument is not checked, so the view is disposed both on pause and on
            // resume.
            if (adView)
            {
                adView.Dispose();
            }
        }

        /// <summary>
        /// When Adblock Deactive
        /// </summary>
        /// <returns></returns>
        public bool AdblockDeactived()
        {

            // Returns true while the ad-free window started by InterstitialAdsClick is still
            // running. Players with ads switched off are reported as not in the window.
            if (PlayerManagment.IsAdsShow == false)
                return false;

            string deactived = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KPhoenixAdsBlockTime);
            if (deactived != string.Empty)
            {
                // The stored value is the tick count written in InterstitialAdsClick. For example,
                // with AdblockTimeInSec at 3600 and a click 1000 seconds ago, 1000 < 3600, so ads
                // stay blocked.
                DateTime lastTime = new DateTime(Convert.ToInt64(deactived));
                if (DateTime.Now.Subtract(lastTime).TotalSeconds < Convert.ToDouble(PlayerManagment.AdblockTimeInSec))
                {
                    return true;
                }
                else
                {
                    // Once the window has passed, the key is cleared so later calls take the
                    // empty-string path without parsing again.
                    DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KPhoenixAdsBlockTime, string.Empty, true);
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// When Interstitial Close
        /// </summary>
        public void InterstitialAdsClose()
        {
            // The pop-up logic runs only once the install is older than the skip-load threshold.
            // Before that, only the interstitial timestamp is refreshed.
            if (CommonScript.Instance.IsPhoenixPopLoadSec())
            {
                // Counts interstitial closes. Together with GamePlayLastInterstitialLoad, this
                // spaces out the pop-up.
                PlayerManagment.InterstitialCounter++;
                
                // An unset skip value is normalised to "0", which shows the pop-up after every
                // close.
                if(PlayerManagment.InterCloseSkipPopUp == string.Empty)
                    PlayerManagment.InterCloseSkipPopUp = "0";
                
                if(PlayerManagment.InterCloseSkipPopUp == "0")
                    PhoenixAdblock.Instance.ShowAdblockPopUp();
                else
                {
                    // A zero last-load marks the first pop-up. The current count is recorded so
                    // later closes are measured from it.
                    if (PlayerManagment.GamePlayLastInterstitialLoad == 0)
                    {
                        PlayerManagment.GamePlayLastInterstitialLoad = PlayerManagment.InterstitialCounter;
                        PhoenixAdblock.Instance.ShowAdblockPopUp();
                    }
                    else if (PlayerManagment.GamePlayLastInterstitialLoad + Convert.ToInt32(PlayerManagment.InterCloseSkipPopUp) < PlayerManagment.InterstitialCounter)
                    {
                        // The pop-up shows only when more than the skip count of closes has
                        // passed. With last 3 and skip "2", counter 6 gives 3+2 < 6, so it shows
                        // and last becomes 6. Counter 5 gives 5 < 5, which is false, so it does
                        // not show.
                        PlayerManagment.GamePlayLastInterstitialLoad = PlayerManagment.InterstitialCounter;
                        PhoenixAdblock.Instance.ShowAdblockPopUp();
                    }
                }
                // Both branches reset the interstitial timestamp, so InterstitialAdsTimeAchieve
                // measures its interval from this close.
                PlayerManagment.GameInterstitialTime = DateTime.Now.Ticks.ToString();
            }
            else
                PlayerManagment.GameInterstitialTime = DateTime.Now.Ticks.ToString();

            }

        public bool IsPhoenixPopLoadSec()
        {
            // The first call stores the current time as the install time. Later calls measure from
            // that stored value.
            string lastdate = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime);
            if (lastdate == string.Empty)
            {
                lastdate = DateTime.Now.Ticks.ToString();
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, lastdate, true);
            }
            DateTime lastTime = new DateTime(Convert.ToInt64(lastdate));
            string InPopLoadSec = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KInterSkipLoadSec);
            if (InPopLoadSec == string.Empty)
            {
                // The default threshold is 604800 seconds, which is seven days after install. It
                // is persisted so later reads find a value.
                InPopLoadSec = "604800";
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KInterSkipLoadSec, InPopLoadSec, true);
            }
            if (DateTime.Now.Subtract(lastTime).TotalSeconds >= Convert.ToDouble(InPopLoadSec))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// When interstrial click
        /// </summary>
        public void InterstitialAdsClick()
        {
            // Clicking an interstitial starts the ad-free window that AdblockDeactived checks.
            // Banners are removed at once and the activation pop-up is shown.
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KPhoenixAdsBlockTime, DateTime.Now.Ticks.ToString(), true);
            RemoveAds();
            PhoenixAdblockActivated.Instance.ShowAdblockPopUp();
        }

        public bool IsRemoveAdsAgain()
        {
            // Any stored value under KIsAdsShow means ads have been removed, so the pop-up is not
            // offered again.
            string IsRemove = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow);
            if (IsRemove != string.Empty)
            {
                return false;
            }
            else
            {
                string lastdate = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime);
                if (lastdate == string.Empty)
                {
                    lastdate = DateTime.Now.Ticks.ToString();
                    DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, lastdate, true);
                }
                if (PlayerManagment.RemoveAdsPopupShowInSec == string.Empty)
                {
                   
                    // Defaults to 900 seconds, or 15 minutes after install, when no value has been
                    // configured.
                    PlayerManagment.RemoveAdsPopupShowInSec = "900";
                }
                DateTime lastTime = new DateTime(Convert.ToInt64(lastdate));
                // For example, an install 1200 seconds ago against "900" gives true. An install
                // 600 seconds ago gives false.
                if (DateTime.Now.Subtract(lastTime).TotalSeconds >= Convert.ToDouble(PlayerManagment.RemoveAdsPopupShowInSec))
                {
                    return true;
                }
                return false;
                
            }
        }

        /// <summary>
        /// when Interstrial Ads minimum time achive to show
        /// </summary>
        bool InterstitialAdsMinmumTime()
        {

            // When ads have been removed, interstitials are refused here before any install-time
            // handling.
            string IsRemove = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow);
            if (IsRemove != string.Empty)
            {
                return false;
            }
            string lastdate = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime);
            if (lastdate == string.Empty)
            {
                lastdate = DateTime.Now.Ticks.ToString();
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, lastdate, true);
            }
            // Users who pass the marketing check outside the editor skip the install-age wait. The
            // interval comes from the marketing default and is persisted, and the minimum is set
            // to "0".
            if (PhoenixAndroidPermission.Instance.CheckOurMarketingUser() && !Application.isEditor
                && MarketingScript.checkClickPackageAppIsPresent())
            {
                PlayerManagment.InterstitialInterval = MarketingScript.SetMarketDefaultValue();
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KInterstitialInterval, PlayerManagment.InterstitialInterval,true);
                PlayerManagment.MinimumInterstitialShowInSec = "0";
                return true;
            }
            else
            {

                // The stored tick string must parse as Int64. A non-numeric stored value makes
                // Convert.ToInt64 throw.
                DateTime lastTime = new DateTime(Convert.ToInt64(lastdate));
                if (PlayerManagment.MinimumInterstitialShowInSec == string.Empty)
                {   
                    
                    // With no configured minimum, interstitials wait 900 seconds after install.
                    PlayerManagment.MinimumInterstitialShowInSec = "900";
                }
                if (DateTime.Now.Subtract(lastTime).TotalSeconds >= Convert.ToDouble(PlayerManagment.MinimumInterstitialShowInSec))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// wherther interval time achive in second
        /// </summary>
        /// <returns></returns>
        public bool InterstitialAdsTimeAchieve(bool isFirstTime)
        {
            // Callers can bypass the interval for a first show. The other gates in
            // AlternativeInterstitialAds still apply.
            if (isFirstTime)
                return true;
            if (PlayerManagment.InterstitialInterval == string.Empty)
            {
                // Defaults to a 45-second gap between interstitials.
                PlayerManagment.InterstitialInterval = "45";
            }
            if (PlayerManagment.GameInterstitialTime == string.Empty)
            {
                // When no timestamp exists, it is set to now. The same call therefore returns
                // false unless the interval is zero or less.
                PlayerManagment.GameInterstitialTime = DateTime.Now.Ticks.ToString();
            }
            DateTime lastInterstrialTime = new DateTime(Convert.ToInt64(PlayerManagment.GameInterstitialTime));
            // For example, with interval "45" and the last interstitial 30 seconds ago, this
            // returns false. At 50 seconds it returns true.
            if (DateTime.Now.Subtract(lastInterstrialTime).TotalSeconds >= Convert.ToDouble(PlayerManagment.InterstitialInterval))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// interstrial ads alternative fb interstrial and google interstrial call
        /// </summary>
        /// <param name="isFirstTime"> if need first time show then ok false</param>
        public void AlternativeInterstitialAds(bool isFirstTime = false)
        {

            // The gates run left to right with short-circuiting. InterstitialAdsMinmumTime may
            // write the install time and interval before the ad-free and interval checks run.
            if (PlayerManagment.IsAdsShow && PlayerManagment.IsAdminAdsShow
            && InterstitialAdsMinmumTime()
            && !AdblockDeactived()
            && InterstitialAdsTimeAchieve(isFirstTime)
            )
            {
                // When this flag is true, the paths below try Google first, except in the testing
                // case. When it is false, they try Audience Network first.
                if (PhoenixAdsModel.Is_FbPriority)
                {   
                       
                   
                    // In the testing mode, a present marketing package routes to Google only.
                    // Otherwise only Audience Network is used.
                    if (PhoenixAdsModel.Is_FbTesting)
                    {
                        if (MarketingScript.checkClickPackageAppIsPresent())
                        {

                            if (GoogleAdsScript.IsInterstitialLoad)
                            {



                                GoogleAdsScript.ShowInterstitialAds();
                                
                            }
                            else
                            {   
                                // When no ad was shown, the timestamp is reset so the next attempt
                                // waits a full interval instead of retrying on every call while
                                // the request loads.
                                PlayerManagment.GameInterstitialTime = DateTime.Now.Ticks.ToString();
                                GoogleAdsScript.RequestInterstitial();
                            }
                        }
                        else
                        {
                            if (FacebookAdsScript.isInterstrialLoaded)
                            {
                                FacebookAdsScript.Instance.ShowInterstitial();
                            }
                            else
                            {
                                // Audience Network is requested only when an id is configured. An
                                // empty id skips the request.
                                if (PhoenixAdsModel.Facebook_InterstrialId != string.Empty)
                                    FacebookAdsScript.Instance.RequestInterstitial();
                                PlayerManagment.GameInterstitialTime = DateTime.Now.Ticks.ToString();
                            }
                        }
                    }
                    else
                    {
                        // The flag separates the two Google-first flows. It changes which network
                        // is requested again when nothing is loaded.
                        if (PhoenixAdsModel.Is_Alternative)
                        {

                            // Google is shown only if it is loaded and the device's country,
                            // country name or continent is in the Google filter list. Meanwhile
                            // Audience Network is preloaded for the next turn.
                            if (GoogleAdsScript.IsInterstitialLoad
                            && GoogleFilterCountry())
                            {



                                GoogleAdsScript.ShowInterstitialAds();
                                if (!FacebookAdsScript.isInterstrialLoaded)
                                    if (PhoenixAdsModel.Facebook_InterstrialId != string.Empty)
                                        FacebookAdsScript.Instance.RequestInterstitial();

                            }
                            else if (FacebookAdsScript.isInterstrialLoaded)
                            {
                                FacebookAdsScript.Instance.ShowInterstitial();
                            }
                            else if (GoogleAdsScript.IsInterstitialLoad)
                            {
                                if (PhoenixAdsModel.Facebook_InterstrialId != string.Empty)
                                    FacebookAdsScript.Instance.RequestInterstitial();

                                GoogleAdsScript.ShowInterstitialAds();
                            }
                            else if (!GoogleAdsScript.IsInterstitialLoad)
                            {
                                // With nothing loaded, both networks are requested and the
                                // interval restarts.
                                if (PhoenixAdsModel.Facebook_InterstrialId != string.Empty)
                                    FacebookAdsScript.Instance.RequestInterstitial();
                                GoogleAdsScript.RequestInterstitial();
                                PlayerManagment.GameInterstitialTime = DateTime.Now.Ticks.ToString();
                            }
                        }
                        else
                        {
                            if (GoogleAdsScript.IsInterstitialLoad
                            && GoogleFilterCountry())
                            {



                                GoogleAdsScript.ShowInterstitialAds();
                                if (!FacebookAdsScript.isInterstrialLoaded)
                                    if (PhoenixAdsModel.Facebook_InterstrialId != string.Empty)
                                        FacebookAdsScript.Instance.RequestInterstitial();

                            }
                            else if (FacebookAdsScript.isInterstrialLoaded)
                            {
                                FacebookAdsScript.Instance.ShowInterstitial();
                            }
                            else
                            {
                                if (PhoenixAdsModel.Facebook_InterstrialId != string.Empty)
                                    FacebookAdsScript.Instance.RequestInterstitial();
                                // In this flow, Google is requested only in filtered countries and
                                // only when nothing is already loaded.
                                if(GoogleFilterCountry()
                                && !GoogleAdsScript.IsInterstitialLoad)
                                    GoogleAdsScript.RequestInterstitial();
                                PlayerManagment.GameInterstitialTime = DateTime.Now.Ticks.ToString();
                            }
                        }
                    }
                }
                else
                {
                        if (PhoenixAdsModel.Is_Alternative)
                        {
                          
                            // In the mirrored flow, Audience Network goes first when it is loaded
                            // and the Facebook country filter matches. Google is then preloaded.
                            if (FacebookAdsScript.isInterstrialLoaded
                            && FacebookFilterCountry())
                            {
                          

                                FacebookAdsScript.Instance.ShowInterstitial();
                                if (!GoogleAdsScript.IsInterstitialLoad)
                                    GoogleAdsScript.RequestInterstitial();
                            }
                            else if (GoogleAdsScript.IsInterstitialLoad)
                            {

                                GoogleAdsScript.ShowInterstitialAds();
                            }
                            else if (FacebookAdsScript.isInterstrialLoaded)
                            {
                                FacebookAdsScript.Instance.ShowInterstitial();
                                GoogleAdsScript.RequestInterstitial();
                            }
                            else if (!FacebookAdsScript.isInterstrialLoaded)
                            {
                                // With neither ad ready, the interval restarts and both networks
                                // are requested.
                                PlayerManagment.GameInterstitialTime = DateTime.Now.Ticks.ToString();
                                GoogleAdsScript.RequestInterstitial();
                                if (PhoenixAdsModel.Facebook_InterstrialId != string.Empty)
                                    FacebookAdsScript.Instance.RequestInterstitial();

                            }
                        }
                        else
                        {
                            if (FacebookAdsScript.isInterstrialLoaded
                            && FacebookFilterCountry())
                            {
                              

                                FacebookAdsScript.Instance.ShowInterstitial();
                                if (!GoogleAdsScript.IsInterstitialLoad)
                                    GoogleAdsScript.RequestInterstitial();
                            }
                            else if (GoogleAdsScript.IsInterstitialLoad)
                            {

                                GoogleAdsScript.ShowInterstitialAds();
                            }
                            else
                            {
                                // Audience Network is requested only in filtered countries, only
                                // when it is not already loaded and only when an id is set. Google
                                // is always requested on this path.
                                if (FacebookFilterCountry()
                                && !FacebookAdsScript.isInterstrialLoaded)
                                {
                                if (PhoenixAdsModel.Facebook_InterstrialId != string.Empty)
                                        FacebookAdsScript.Instance.RequestInterstitial();
                            }
                                PlayerManagment.GameInterstitialTime = DateTime.Now.Ticks.ToString();

                                GoogleAdsScript.RequestInterstitial();

                            }
                        }
                }
            }
        }
        /// <summary>
        /// Wherther The Ads Sows On defined First Ads Filter
        /// </summary>
        /// <returns></returns>
        public bool GoogleFilterCountry()
        {
            // A missing country code means location is unknown. The Google filter then fails,
            // which steers the callers away from Google-first showing.
            if (CountryModel.countryDetail.countryCode == null)
                return false;
            // An entry matches, ignoring case, against the country code, the country name or the
            // continent. For example, the list ["US","Asia"] with code "in" and continent "asia"
            // matches on "Asia".
            List<string> country = (from m in PhoenixAdsModel.Google_Filter_Country
                                    where m.ToUpper() == CountryModel.countryDetail.countryCode.ToUpper() || m.ToUpper() == CountryModel.countryDetail.country.ToUpper() || m.ToUpper() == CountryModel.countryDetail.continent.ToUpper()
                                    select m).ToList();

            if (country.Count > 0)
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Wherther The Ads Sows On defined Second Ads Filter
        /// </summary>
        /// <returns></returns>
        public bool FacebookFilterCountry()
        {
            // As with the Google filter, an unknown country code rejects the Audience Network
            // priority path.
            if (CountryModel.countryDetail.countryCode == null)
                return false;
            // Uses the same three-way case-insensitive match as GoogleFilterCountry, but against
            // the Audience Network country list.
            List<string> country = (from m in PhoenixAdsModel.Facebook_Filter_Country
                                    where m.ToUpper() == CountryModel.countryDetail.countryCode.ToUpper() || m.ToUpper() == CountryModel.countryDetail.country.ToUpper() || m.ToUpper() == CountryModel.countryDetail.continent.ToUpper()
                                    select m).ToList();

            if (country.Count > 0)
            {
                return true;
            }


            return false;
        }
    }
}
