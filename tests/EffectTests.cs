/*
 * Checks the effect scripts: particle lifetimes, rotating and moving helpers, a holder that goes
 * with its children, water splashes and the inspector lock. Each test builds bare objects with Add
 * or copies the game's Boom prefab. It then runs frames of chosen length so the expected positions
 * and angles follow from speed times time.
 */
using UnityEngine;
using Xunit;

public class EffectTests : Scene
{
    /// <summary>
    /// Creates a new GameObject with the given name and gives it a component of type T.
    /// </summary>
    static T Add<T>(string name = "Effect") where T : Component => new GameObject(name).AddComponent<T>();

    [Fact]
    public void ParticleEffectsDestroyOrDeactivateWhenDoneAndReplayAfterAFrame()
    {
        GameObject boom = Object.Instantiate(game.Boom);
        GameObject pooled = Object.Instantiate(game.Boom);
        // The second copy is set to deactivate instead of being destroyed, and its duration of 1 s
        // makes it finish first.
        pooled.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        pooled.GetComponent<ParticleSystem>().duration = 1;
        Frames(4, 1f);
        Assert.True(boom);
        Assert.False(pooled.activeSelf);
        // At seven seconds in all, the copy left to destroy itself is gone.
        Frames(3, 1f);
        Assert.False(boom);

        var holder = new GameObject("Holder");
        Add<ParticleSystem>().transform.SetParent(holder.transform);
        holder.AddComponent<CFX_ShurikenThreadFix>();
        // The child particle system does not play until a frame has passed after
        // CFX_ShurikenThreadFix is added.
        Assert.False(holder.GetComponentsInChildren<ParticleSystem>()[0].isPlaying);
        Engine.Frame(0.02f);
        Assert.True(holder.GetComponentsInChildren<ParticleSystem>()[0].isPlaying);
    }

    [Fact]
    public void RotatorsAndTranslatorMoveTheirObjects()
    {
        var rotate = Add<CFX_AutoRotate>();
        rotate.rotation = new Vector3(0, 90, 0);
        var orbit = Add<CFX_Demo_RotateCamera>();
        orbit.rotationCenter = new GameObject("Center").transform;
        orbit.transform.position = new Vector3(10, 0, 0);
        orbit.speed = 90;
        var move = Add<CFX_Demo_Translate>();
        move.speed = 2;

        Engine.Frame(0.5f);
        // 90 degrees per second over 0.5 s gives 45 degrees of yaw.
        Assert.Equal(45, rotate.transform.eulerAngles.y, 3);
        // A speed of 2 over 0.5 s moves the object from the origin to z 1.
        Assert.Equal(new Vector3(0, 0, 1), move.transform.position);
        Engine.Frame(0.5f);
        // After 1 s in all at 90 degrees per second, the orbit has carried (10,0,0) a quarter turn
        // round the origin to (0,0,-10).
        Assert.Equal(new Vector3(0, 0, -10), orbit.transform.position);

        // rotating is static, so turning it off stops every CFX_Demo_RotateCamera at once.
        CFX_Demo_RotateCamera.rotating = false;
        Engine.Frame(0.5f);
        Assert.Equal(new Vector3(0, 0, -10), orbit.transform.position);
    }

    [Fact]
    public void HolderGoesWithItsLastChildSplashMarksPlayersAndHelpUnlocks()
    {
        var holder = Add<CFX_AutodestructWhenNoChildren>();
        var child = new GameObject("Child");
        child.transform.SetParent(holder.transform);
        Engine.Frame(0.02f);
        Object.Destroy(child);
        // The holder is destroyed within two frames once its only child is gone.
        Frames(2);
        Assert.False(holder);

        var splash = Add<SplashManager>("Water");
        Inspector.Set(splash, ("splashPrefab", game.Boom));
        var car = Add<Collider>("Car");
        car.transform.position = new Vector3(1, 0, 2);
        splash.gameObject.SendMessage("OnTriggerEnter", Add<Collider>("Rock"));
        // A collider that is not tagged Player makes no splash.
        Assert.Empty(FindAll<CFX_AutoDestructShuriken>());
        car.tag = "Player";
        splash.gameObject.SendMessage("OnTriggerEnter", car);
        // The splash appears at the Player collider's position.
        Assert.Equal(new Vector3(1, 0, 2), Find<CFX_AutoDestructShuriken>().transform.position);

        var help = Add<CFX_InspectorHelp>();
        help.Locked = true;
        help.gameObject.SendMessage("Unlock");
        Assert.False(help.Locked);
    }
}
