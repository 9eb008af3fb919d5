using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean scene and clean prefs, with the game's assets built anew.
/// </summary>
public abstract class Scene
{
    protected readonly Game game;

    protected Scene()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        game = new Game();
        game.Local.GamePlay.GameMode = GameMode.LEAGUE;
        game.Local.Ad.DeadsAd = 0;
        game.Local.Ad.TimeAd = 0;
        CFX_Demo_RotateCamera.rotating = true;
    }

    protected static void Frames(int count, float seconds = 0.02f)
    {
        for (int i = 0; i < count; i++) Engine.Frame(seconds);
    }

    protected Game.Menu Menu()
    {
        Game.Menu menu = game.LoadMenu();
        Engine.Frame(0.02f);
        return menu;
    }

    protected Game.Match Match(GameMode mode = GameMode.LEAGUE)
    {
        game.Local.GamePlay.GameMode = mode;
        Game.Match match = game.LoadMatch();
        Engine.Frame(0.02f);
        return match;
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static T[] FindAll<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();

    /// <summary>What the stand-ins print while the action runs: ads shown, pages opened.</summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    /// <summary>The contact that the physics engine would deliver: the car touching the ball from behind.</summary>
    protected static void Hit(BallBehaviour ball, Component car) =>
        ball.gameObject.SendMessage("OnCollisionEnter", new Collision(car.gameObject, ball.transform.position + new Vector3(0, 0, -0.5f)));

    protected static void Score(Game.Match match, Team net, BallBehaviour ball = null) =>
        match.GoalOf(net).gameObject.SendMessage("OnTriggerEnter", (ball ?? match.Balls.Ball).GetComponent<Collider>());

    protected BallBehaviour Ball(BallType kind) =>
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Balls/" + kind), Vector3.zero, Quaternion.identity).GetComponent<BallBehaviour>();

    /// <summary>Runs the league clock out, shortened to one second.</summary>
    protected static void RunClockOut()
    {
        Frames(8, 0.5f);
    }
}
