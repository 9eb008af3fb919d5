/*
 * Holds ad settings edited in the Unity inspector: read-only ad unit identifiers and two limits.
 * It also holds two counters that calling code reads and writes through the DeadsAd and TimeAd
 * properties.
 */
using System;
using UnityEngine;

[Serializable]
public class Ad
{
    public int DeadsAd
    {
        get
        {
            return deadsAd;
        }
        set
        {
            deadsAd = value;
        }
    }

    public float TimeAd
    {
        get
        {
            return timeAd;
        }

        set
        {
            timeAd = value;
        }
    }

    public float AdsIntertialTime
    {
        get
        {
            return adsIntertialTime;
        }
    }

    public int AdsDead
    {
        get
        {
            return adsDead;
        }
    }

    public string AdmobAppId
    {
        get
        {
            return admobAppId;
        }
    }

    public string AdmobIntertial
    {
        get
        {
            return admobIntertial;
        }
    }

    public string AdmobBanner
    {
        get
        {
            return admobBanner;
        }
    }

    public string AdmobVideo
    {
        get
        {
            return admobVideo;
        }
    }

    /// <summary>
    /// Static, so every Ad instance reads and writes the same count, and Unity does not serialize
    /// it. It starts at 0 on each run.
    /// </summary>
    private static int deadsAd;
    [SerializeField] float adsIntertialTime = 50;
    [SerializeField] int adsDead = 2;
    /// <summary>
    /// Static like deadsAd, so it is shared by all instances and not saved by Unity serialization.
    /// </summary>
    private static float timeAd = 0;
    [SerializeField] private string admobAppId = "YOUR_ADMOB_APP_ID";
    [SerializeField] private string admobIntertial = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
    [SerializeField] private string admobBanner = "YOUR_ADMOB_BANNER_UNIT_ID";
    [SerializeField] private string admobVideo = "YOUR_ADMOB_VIDEO_UNIT_ID";
}
