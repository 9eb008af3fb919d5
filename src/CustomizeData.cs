/*
 * Holds the selected car id and the list of owned car ids. Unity and Newtonsoft.Json both
 * serialize the private fields, and the properties are JsonIgnore'd so each value appears once.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

[Serializable]
public class CustomizeData
{
    [SerializeField, Header("CARS"), JsonProperty] private string selectedCar;
    /// <summary>
    /// Starts as an empty list. The MyCars setter replaces the list outright, so code holding the
    /// old list no longer sees changes.
    /// </summary>
    [SerializeField, JsonProperty] private List<string> myCars = new List<string>();

    [JsonIgnore]
    public string SelectedCar
    {
        get
        {
            return selectedCar;
        }
        set
        {
            selectedCar = value;
        }
    }

    [JsonIgnore]
    public List<string> MyCars
    {
        get
        {
            return myCars;
        }
        set
        {
            myCars = value;
        }
    }
}
