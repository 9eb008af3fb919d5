/*
 * A ball with no extra behavior: each collision only gets the base push, passed as DUPLO.
 */
using UnityEngine;

public class BallDuploBehaviour : BallBehaviour
{
    protected override void OnCollisionEnter(Collision c)
    {
        ApplyForce(c, force, ForceMode.Impulse, BallType.DUPLO);

        
    }
}
