/*
 * A ball that counts player hits. Once the count has reached maxHit, it glides each frame toward
 * the nearest Goal in the scene. Every collision still pushes it through the base ApplyForce.
 */
using System.Linq;
using UnityEngine;

public class BallAnimateBehaviour : BallBehaviour
{
    [SerializeField, Range(1, 10), Header("ADITIONAL PROPERTIES")] protected int maxHit = 5;
    [SerializeField] protected float moveSpeed = 1;

    protected int countHit;

    private bool movingTogoal;

    protected override void OnCollisionEnter(Collision c)
    {
        // Counting runs before the push. With maxHit 5, the sixth player hit sets movingTogoal,
        // and nothing here clears it again.
        IncrementHitForce(c);
        ApplyForce(c, force, ForceMode.Impulse, BallType.ANIMATE);
    }

    void Update()
    {
        MoveToGoal();
    }

    private void MoveToGoal()
    {
        if (movingTogoal)
        {
            float step = moveSpeed * Time.deltaTime;
            // Searches every Goal in the scene each frame, so the target is whichever goal is
            // nearest at that moment.
            Vector3 pos = FindGoalClosest().transform.position;
            // Keeps the ball's own height and moves only in X and Z, by at most step units per
            // frame.
            transform.position =Vector3.MoveTowards(transform.position, new Vector3(pos.x, transform.position.y,pos.z), step);
        }
    }

    private void IncrementHitForce(Collision c)
    {
        if(c.gameObject.tag == "Player")
        {
            if(countHit < maxHit)
            {
                countHit++;
            }
            else
            {
                movingTogoal = true;
            }
        }
    }

    private Goal FindGoalClosest()
    {
        var goal = FindObjectsOfType<Goal>();
        var ordered = goal.OrderBy(
            t => (t.transform.position - transform.position).sqrMagnitude);
        var closest = ordered.FirstOrDefault();

        return closest;
    }
}
