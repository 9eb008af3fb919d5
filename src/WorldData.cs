/*
 * Holds the user's selected stage and the names of the worlds they have unlocked.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;



[System.Serializable]
public class WorldData
{
    /// <summary>
    /// The private fields carry JsonProperty and the properties carry JsonIgnore, so Newtonsoft
    /// writes each value once, under the field name.
    /// </summary>
    [JsonProperty]
    [SerializeField]
    string selectedStage;

    [JsonProperty]
    [SerializeField]
    List<string> myworlds;

    [JsonIgnore]
    public List<string> Myworlds
    {
        get
        {
            return myworlds;
        }

        // Replaces the list reference itself; GamePlayManager assigns a new copy here when it
        // resets progress.
        set
        {
            myworlds = value;
        }
    }

    [JsonIgnore]
    public string SelectedStage
    {
        get
        {
            return selectedStage;
        }

        set
        {
            selectedStage = value;
        }
    }
}
