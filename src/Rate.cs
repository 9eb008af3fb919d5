/*
 * Holds the delay before the rating prompt and a flag saying whether it has been shown.
 */
using UnityEngine;

[System.Serializable]
public class Rate
{
    [Header("RATE")]
    [SerializeField]
    float rateTime = 180f;

    public float RateTime
    {
        get
        {
            return this.rateTime;
        }
    }

    public int RateShow
    {
        // Read from PlayerPrefs, not from the serialized asset, so the value survives restarts; it
        // reads 0 until something is stored.
        get { return PlayerPrefs.GetInt("RateMeShown", 0); }
        set { PlayerPrefs.SetInt("RateMeShown", value); }
    }
}
