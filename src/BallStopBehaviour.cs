/*
 * A ball that, after taking the usual push, has its velocity set to zero on about half of player
 * hits.
 */
using UnityEngine;

public class BallStopBehaviour : BallBehaviour
{
    protected override void OnCollisionEnter(Collision c)
    {
        ApplyForce(c, force, ForceMode.Impulse, BallType.STOP);
        IncrementHitForce(c);
    }

    private void IncrementHitForce(Collision c)
    {
        if (c.gameObject.tag == "Player")
        {
            // Integer Random.Range with (0, 2) yields 0 or 1, so the stop has about even odds.
            int number = Random.Range(0, 2);
            if (number == 1)
            {
                rigibody.velocity = Vector3.zero;
            }
        }
    }
}
