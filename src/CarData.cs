/*
 * Serializable record of a car's id, price and Tiers value. The values are set in the inspector
 * through private fields and can be read and replaced through matching properties.
 */
using System;
using UnityEngine;

[Serializable]
public class CarData
{
    [SerializeField] private string id;
    [SerializeField] private int price;
    [SerializeField] private Tiers tiers;

    public string Id
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }

    public int Price
    {
        get
        {
            return price;
        }

        set
        {
            price = value;
        }
    }

    public Tiers Tiers
    {
        get
        {
            return tiers;
        }

        set
        {
            tiers = value;
        }
    }
}
