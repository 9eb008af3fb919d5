/*
 * Handles a goal trigger. When a collider tagged "Ball" enters, the component scores for the team
 * opposite to its own. In BATTLE mode it fires OnGoal and freezes all cars. In LEAGUE mode it
 * spawns replacement balls. The entering ball's off-screen indicator is removed in both modes.
 */
using UnityEngine;
using UnityEngine.Events;

public class Goal : MonoBehaviour
{
    [Header("SCRIPTABLES")]
    [SerializeField]
    ScriptableLocal scriptableLocal;


    [Header("PROPERTIES")]
    [SerializeField]
    Team team;

    [Header("EVENTS")]
    [SerializeField]
    UnityEvent OnGoal;

    void OnTriggerEnter(Collider other)
    {
        // Replacement balls spawn before the score changes, so CheckBall runs before
        // GamePlayManager's goal events fire.
        CheckGoal(other);
        CheckIncrentScore(other);
    }

    void CheckGoal(Collider other)
    {
        if (other.tag == "Ball")
        {
            if(scriptableLocal.GamePlay.GameMode == GameMode.BATTLE)
            {
                OnGoal.Invoke();
                CarManager.Instance.FreeZeAllCars();
            }

            // Every ball must carry an OffScreenIndicator component, since its result is used
            // without a check.
            other.GetComponent<OffScreenIndicator>().DestroyIndicator();

            if(scriptableLocal.GamePlay.GameMode == GameMode.LEAGUE)
            {
                if (other.GetComponent<BallBehaviour>().BallType == BallType.DUPLO)
                {
                    // A DUPLO ball is replaced by two balls, each drawn with the list's last entry
                    // excluded.
                    BallManager.Instance.CheckBallWithOutDupplo();
                    BallManager.Instance.CheckBallWithOutDupplo();
                }
                else
                {
                    BallManager.Instance.CheckBall();
                }
            }
        }
    }

    void CheckIncrentScore(Collider other)
    {
        if(other.tag == "Ball")
        {
            if(team == Team.BLUE)
            {
                GamePlayManager.Instance.IncrementScore(Team.RED);
            }
            else if(team == Team.RED)
            {
                GamePlayManager.Instance.IncrementScore(Team.BLUE);
            }
            
        }
    }
}
