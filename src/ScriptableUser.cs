/*
 * Holds the player's progress: cars, coins and worlds. Each of the three parts is saved as its own
 * JSON string in PlayerPrefs under a matching key.
 */
using Newtonsoft.Json;
using UnityEngine;

public class ScriptableUser : ScriptableObject
{
    [SerializeField]
    CustomizeData customizeData = new CustomizeData();

    [SerializeField]
    Currencies currencies = new Currencies();

    [SerializeField]
    WorldData worldData = new WorldData();

    /// <summary>
    /// Writes all three parts on every call, overwriting what was saved before.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetString("CustomizeData", JsonConvert.SerializeObject(customizeData));
        PlayerPrefs.SetString("Currencies", JsonConvert.SerializeObject(currencies));
        PlayerPrefs.SetString("WorldData", JsonConvert.SerializeObject(worldData));
    }

    /// <summary>
    /// Each saved part replaces the asset's own; with nothing saved the asset keeps its values.
    /// </summary>
    public void Load()
    {
        // Deserializing replaces the objects, so any CustomizeData, Currencies or WorldData
        // obtained through the properties before Load still points at the old objects.
        if (PlayerPrefs.HasKey("CustomizeData"))
        {
            customizeData = JsonConvert.DeserializeObject<CustomizeData>(PlayerPrefs.GetString("CustomizeData"));
        }
        if (PlayerPrefs.HasKey("Currencies"))
        {
            currencies = JsonConvert.DeserializeObject<Currencies>(PlayerPrefs.GetString("Currencies"));
        }
        if (PlayerPrefs.HasKey("WorldData"))
        {
            worldData = JsonConvert.DeserializeObject<WorldData>(PlayerPrefs.GetString("WorldData"));
        }
    }

    public CustomizeData CustomizeData
    {
        get
        {
            return this.customizeData;
        }
    }

    public Currencies Currencies
    {
        get
        {
            return this.currencies;
        }
    }

    public WorldData WorldData
    {
        get
        {
            return this.worldData;
        }
    }
}
