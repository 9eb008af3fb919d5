/*
 * Holds the match settings read through ScriptableLocal: the current game mode, the league match
 * length in seconds and the two coin amounts.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GamePlay
{
    /// <summary>
    /// A static field is not serialized by Unity, and it is shared by every GamePlay instance, so
    /// setting GameMode through one changes it for all.
    /// </summary>
    static GameMode gameMode = GameMode.LEAGUE;

    [SerializeField]
    float timeLeague = 180f;


    [SerializeField]
    int coinsPerGoal = 100;

    [SerializeField]
    int coinsBattle = 500;

    public GameMode GameMode
    {
        get { return gameMode; }

        set { gameMode = value; }
    }

    public float TimeLeague
    {
        get
        {
            return this.timeLeague;
        }
    }

    public int CoinsPerGoal
    {
        get
        {
            return this.coinsPerGoal;
        }
    }

    public int CoinsBattle
    {
        get
        {
            return this.coinsBattle;
        }
    } 
}
