/*
 * Holds the game's fixed configuration as a ScriptableObject: ball names, cars, worlds, purchases,
 * gameplay, ad and rate settings, a leaderboard id, and sound and music levels. The lists and
 * settings objects are created with the asset and returned by reference through getter-only
 * properties. Callers therefore fill and change them in place, as Game adds cars and worlds. Only
 * Sound and Music can be reassigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptableLocal : ScriptableObject
{
    [Header("BALLS")]
    [SerializeField]
    List<string> balls = new List<string>();

    [Header("CARS")]
    [SerializeField]
    List<CarData> cars = new List<CarData>();

    [Header("WORLDS")]
    [SerializeField]
    List<World> worlds = new List<World>();

    [Header("GAMEPLAY")]
    [SerializeField]
    GamePlay gamePlay = new GamePlay();

    [SerializeField]
    Ad ad = new Ad();

    [SerializeField]
    Rate rate = new Rate();

    [Header("PURCHASES")]
    [SerializeField]
    List<Purchase> purchases = new List<Purchase>();

    [Header("LEADERBOARD")]
    [SerializeField]
    string leadeboardId;

    [Header("AUDIO")]
    [SerializeField]
    float sound;

    [SerializeField]
    float music;

    public List<string> Balls
    {
        get
        {
            return this.balls;
        }
    }

    public List<CarData> Cars
    {
        get
        {
            return this.cars;
        }
    }

    public List<World> Worlds
    {
        get
        {
            return this.worlds;
        }
    }

    public GamePlay GamePlay
    {
        get
        {
            return this.gamePlay;
        }
    }

    public Ad Ad
    {
        get
        {
            return this.ad;
        }
    }

    public Rate Rate
    {
        get
        {
            return this.rate;
        }
    }

    public List<Purchase> Purchases
    {
        get
        {
            return this.purchases;
        }
    }

    public string LeadeboardId
    {
        get
        {
            return this.leadeboardId;
        }
    }

    public float Sound
    {
        get
        {
            return this.sound;
        }
        set
        {
            this.sound = value;
        }
    }

    public float Music
    {
        get
        {
            return this.music;
        }
        set
        {
            this.music = value;
        }
    }
}
