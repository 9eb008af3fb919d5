using System;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    // Enum containing the gender options for user's specified in an AdRequest.
    public enum Gender
    {
        // Unknown gender.
        Unknown = 0,

        // Male gender.
        Male = 1,

        // Female gender.
        Female = 2
    }

    /// <summary>
    /// Kinds of native ad; only custom templates are defined.
    /// </summary>
    public enum NativeAdType
    {
        // Custom Native Template Ad.
        CustomTemplate,
    }
}
