/*
 * A ball that takes the usual push from players and the area. On about half of player hits it also
 * gets a fixed extra force of boingX, boingZ.
 */
using UnityEngine;

public class BallBoingBehaviour : BallBehaviour
{
    [SerializeField] private float boingX = 0.5f;
    [SerializeField] private float boingZ = 0.5f;

    protected override void OnCollisionEnter(Collision c)
    {
        ApplyForce(c, force, ForceMode.Impulse, BallType.BOING);
        IncrementHitForce(c);
    }

    private void IncrementHitForce(Collision c)
    {
        if (c.gameObject.tag == "Player")
        {
            // Integer Random.Range excludes the upper bound, so number is 0 or 1.
            int number = Random.Range(0, 2);
            if(number== 1)
            {
                rigibody.AddForce(new Vector3(boingX, 0, boingZ), ForceMode.Force);
            }
        }
    }
}
