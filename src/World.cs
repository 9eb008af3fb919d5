/*
 * Holds a world's name, set in the inspector and exposed read-only.
 */
using UnityEngine;


[System.Serializable]
public class World
{
   [SerializeField]
   string worldName;

    public string WorldName
    {
        get
        {
            return this.worldName;
        }
    }

}
