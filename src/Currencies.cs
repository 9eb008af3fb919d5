/*
 * Holds the coin count. Newtonsoft.Json writes the private field by its own name, and JsonIgnore
 * on the property keeps the value from appearing twice.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

[Serializable]
public class Currencies
{
    [SerializeField, JsonProperty] private int coins;

    [JsonIgnore]
    public int Coins
    {
        get
        {
            return coins;
        }
        set
        {
            coins = value;
        }
    }
}
