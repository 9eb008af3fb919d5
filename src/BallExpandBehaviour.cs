/*
 * A ball that grows by expandPerHit on each axis for each of its first maxHit player hits. After
 * that it keeps its size while still being pushed.
 */
using UnityEngine;

public class BallExpandBehaviour : BallBehaviour
{
    [SerializeField, Range(1, 6)] protected int maxHit = 5;
    [SerializeField, Header("ADITIONAL PROPERTIES")] protected float expandPerHit = 0.1f;

    protected int countHit;

    protected override void OnCollisionEnter(Collision c)
    {
        IncrementHitForce(c);
        ApplyForce(c, force, ForceMode.Impulse, BallType.EXPAND);
    }

    private void IncrementHitForce(Collision c)
    {
        if (c.gameObject.tag == "Player")
        {
            if (countHit < maxHit)
            {
                countHit++;
                // With the defaults 0.1 and 5, a ball at scale 1 ends at scale 1.5 after five
                // hits.
                transform.localScale += new Vector3(expandPerHit, expandPerHit, expandPerHit);
            }
        }
    }
}
