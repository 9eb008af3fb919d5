/*
 * A ball that counts player hits. On the hit after maxHit, it jumps to a random X and Z inside the
 * minX to maxX, minZ to maxZ rectangle, keeps its height and restarts the count. The jump runs
 * before ApplyForce, so that hit's push direction is taken between the old contact point and the
 * new position.
 */
using UnityEngine;

public class BallTeleportBehaviour : BallBehaviour
{
    [SerializeField, Range(1, 6), Header("ADITIONAL PROPERTIES")] protected int maxHit = 5;
    [SerializeField, Header("DISTANCE STADIUM")] private float minX = -15;
    [SerializeField] private float minZ = -10;
    [SerializeField] private float maxX = 15;
    [SerializeField] private float maxZ = 10;

    protected int countHit;

    protected override void OnCollisionEnter(Collision c)
    {
        IncrementHitForce(c);
        ApplyForce(c, force, ForceMode.Impulse, BallType.TELEPORT);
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
                // Float Random.Range includes both ends. With the defaults, X spans -15 to 15 and
                // Z spans -10 to 10.
                float PosZ = UnityEngine.Random.Range(minZ, maxZ);
                float PosX = UnityEngine.Random.Range(minX, maxX);
                transform.position = new Vector3(PosX,transform.position.y,PosZ);
                countHit = 0;
            }
        }
    }
}
