/*
 * A ball whose push strength rises by forcePerHit on each of its first maxHit player hits.
 * Counting runs before ApplyForce, so the raised force already applies to that hit.
 */
using UnityEngine;

public class BallFastBehaviour : BallBehaviour
{
    [SerializeField, Range(1, 6)] protected int maxHit = 5;
    [SerializeField, Header("ADITIONAL PROPERTIES")] protected float forcePerHit = 0.1f;

    protected int countHit;

    protected override void OnCollisionEnter(Collision c)
    {
        IncrementHitForce(c);
        ApplyForce(c, force, ForceMode.Impulse, BallType.FAST);
    }

    private void IncrementHitForce(Collision c)
    {
        if (c.gameObject.tag == "Player")
        {
            if (countHit < maxHit)
            {
                countHit++;
                // With force 0.3, forcePerHit 0.1 and maxHit 5, force tops out at 0.8, before the
                // base random extra of 0 to 0.3.
                force += forcePerHit;
            }
        }
    }
}
