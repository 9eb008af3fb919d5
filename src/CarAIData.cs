/*
 * Serializable holder for one inspector value, the maximum car count, which the inspector limits
 * to 0 to 8.
 */
using System;
using UnityEngine;

[Serializable]
public class CarAIData
{
    public int MaxCars
    {
        get
        {
            return maxCars;
        }
    }

    [SerializeField, Range(0, 8)] private int maxCars;
}
