using System;
using AlneZo;
using UnityEngine;

/// <summary>
/// Rating and more-games requests. Once RateCompulsoryTimeSec has passed since install, play
/// stops until this version is rated or the rating is skipped for this run.
/// </summary>
public class PhoenixNativeSystem : MonoBehaviour
{
    public static PhoenixNativeSystem Instance;

    void Awake()
    {
        if (!PlayerManagment.IsOneTimeRatingLoad)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            PlayerManagment.IsOneTimeRatingLoad = true;
        }
    }

    /// <summary>
    /// True while play may go on. Once the rating is due it is false, and the compulsory rating
    /// pop-up is shown instead.
    /// </summary>
    public bool NotPlayingUntilRateUs()
    {
        if (PlayerManagment.isThisTimeSkipRating)
        {
            return true;
        }
        if (DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KRateUsVersion) == Application.version)
        {
            return true;
        }
        string installed = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime);
        if (installed == string.Empty)
        {
            return true;
        }
        DateTime installTime = new DateTime(Convert.ToInt64(installed));
        if (DateTime.Now.Subtract(installTime).TotalSeconds < DefaultValues.Double(PlayerManagment.RateCompulsoryTimeSec, "1296000"))
        {
            return true;
        }
        PlayerManagment.NativeType = PlayerManagment.NativePopType.CompulsoryRating;
        MobileNativeRequest.NativeRequest();
        return false;
    }

    public void RateUsButton()
    {
        PlayerManagment.NativeType = PlayerManagment.NativePopType.RatingButton;
        MobileNativeRequest.NativeRequest();
    }

    public void MoreGamesButton()
    {
        PlayerManagment.NativeType = PlayerManagment.NativePopType.MoreGamesShow;
        MobileNativeRequest.NativeRequest();
    }
}
