/*
 * Holds a title and a reward amount set in the inspector, both exposed read-only.
 */
using UnityEngine;

[System.Serializable]
public class Purchase
{

    [SerializeField]
    string tittle;

    [SerializeField]
    int reward;

    public string Tittle
    {
        get
        {
            return this.tittle;
        }
    }
    public int Reward
    {
        get
        {
            return this.reward;
        }
    }
}
