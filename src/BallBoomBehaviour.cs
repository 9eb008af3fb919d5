/*
 * A ball that counts player hits. On the hit after maxHit, it spawns boomPrefab at its position,
 * removes its off-screen indicator, asks BallManager to check the balls and restarts the count.
 */
using UnityEngine;

public class BallBoomBehaviour : BallBehaviour
{
    [SerializeField, Range(1, 5), Header("ADITIONAL PROPERTIES")] protected int maxHit = 5;
    [SerializeField] private GameObject boomPrefab;

    protected int countHit;


    protected override void OnCollisionEnter(Collision c)
    {
        // Counting runs before the push; the hit after maxHit explodes the ball and counts again
        // from 0.
        IncrementHitForce(c);
        ApplyForce(c, force, ForceMode.Impulse, BallType.BOOM);
        
    }

    private void IncrementHitForce(Collision c)
    {
        if (c.gameObject.tag == "Player")
        {
            if (countHit < maxHit)
            {
                countHit++;
            }
            else
            {
                // The ball object itself is not destroyed here and keeps taking pushes after the
                // reset.
                Instantiate(boomPrefab, transform.position, Quaternion.Euler(90, 0, 0));
                GetComponent<OffScreenIndicator>().DestroyIndicator();
        
                Singleton<BallManager>.Instance.CheckBall();
                // After the reset, the next explosion needs another maxHit plus one player hits,
                // six with the default.
                countHit = 0;
            }
           
        }

    }

}
