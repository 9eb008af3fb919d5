/*
 * Spawns ball prefabs from Resources at the stage's ball point and keeps a reference to the last
 * one spawned. CheckBall picks from the whole ScriptableLocal ball list, and
 * CheckBallWithOutDupplo picks from all but its last entry. Both pass a "Balls/" path to
 * CheckCurrentStageSelected. That method instantiates the prefab and fires onBall only for the
 * first ball. FreezeBall and the Ball property act on the most recent ball.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Linq;

public class BallManager : Singleton<BallManager>
{
    [Header("SCRIPTABLES")]
    [SerializeField]
    ScriptableLocal scriptableLocal;

    [SerializeField]
    ScriptableUser scriptableUser;



    [Header("EVENTS")]
    [SerializeField]
    UnityEvent onBall;
    BallBehaviour ball;

    bool isInitial = true;


    public void CheckBall()
    {
        // Random.Range with ints excludes the upper bound, so any index of the list can be drawn;
        // on an empty list ElementAtOrDefault yields null and nothing spawns.
        int random = Random.Range(0, scriptableLocal.Balls.Count);
        if (scriptableLocal.Balls.ElementAtOrDefault(random) != null)
        {
            CheckCurrentStageSelected("Balls/" + scriptableLocal.Balls.ElementAtOrDefault(random));
        }
    }

    public void CheckBallWithOutDupplo()
    {
        // Subtracting one keeps the last list entry out of the draw; with three entries only
        // indices 0 and 1 can come up.
        int random = Random.Range(0, scriptableLocal.Balls.Count -1);
        if (scriptableLocal.Balls.ElementAtOrDefault(random) != null)
        {
            CheckCurrentStageSelected("Balls/" + scriptableLocal.Balls.ElementAtOrDefault(random));
        }
    }

    void CheckCurrentStageSelected(string ballid)
    {
        ball = Instantiate(Resources.Load<GameObject>(ballid), StageBehaviour.Instance.Ball.localPosition, StageBehaviour.Instance.Ball.localRotation).GetComponent<BallBehaviour>();
        // isInitial turns false after the first spawn, so later balls replace the reference in
        // ball but never fire onBall again.
        if (isInitial)
        {
            isInitial = false;
            onBall.Invoke();
        }
        
    }

    public void FreezeBall()
    {
        if(ball)
        {
            ball.RigiBody.isKinematic = true;
        }
    }

    public BallBehaviour Ball
    {
        get
        {
            return this.ball;
        }
    }
}
