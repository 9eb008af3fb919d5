/*
 * Each Update calls Drive, which does nothing while the car is frozen. Otherwise it eases the
 * velocity toward its forward speed and turns the car. CPU targets come from the BallManager and
 * GamePlayManager singletons, so those must be in the scene. AddForces adds a forward impulse that
 * later frames ease back down.
 */
using UnityEngine;

/// <summary>
/// A car: it drives forward unless frozen; the player's car turns while CanRotate is set, a CPU car
/// turns toward the ball or the player's car, as its FinderType says.
/// </summary>
public class PlayerController : MonoBehaviour
{
    [Header("COMPONENTS")]
    [SerializeField]
    Rigidbody rigibody;
    [SerializeField]
    Animator animator;

    [Header("PROPERTIES")]
    [SerializeField]
    PlayerType playertype;
    [SerializeField]
    Team playerTeam;
    [SerializeField]
    FinderType finderType;
    [SerializeField]
    CarStates carState;
    [SerializeField]
    float movementSpeed = 5f;
    [SerializeField]
    float acceleration = 10f;
    [SerializeField]
    float rotationSpeed = 120f;
    [SerializeField]
    float force = 5f;

    bool canRotate;

    void Update()
    {
        Drive();
    }

    void Drive()
    {
        if (carState == CarStates.FREEZE)
        {
            return;
        }

        // Speeds that an impulse raised ease back to MovementSpeed.
        rigibody.velocity = Vector3.MoveTowards(rigibody.velocity, transform.forward * movementSpeed, acceleration * Time.deltaTime);

        // The turn limit per frame, e.g. 120 × 0.1 = 12 degrees.
        float step = rotationSpeed * Time.deltaTime;

        if (playertype == PlayerType.PLAYER && canRotate)
        {
            // The player's car only turns one way, positive about y, and only while CanRotate is
            // set.
            transform.Rotate(0, step, 0);
        }
        else if (playertype == PlayerType.CPU)
        {
            Transform target = FindTarget();

            if (target)
            {
                Vector3 direction = target.position - transform.position;
                // Atan2(x, z) gives the target's heading from +z, as Unity measures y rotation,
                // and DeltaAngle gives the shortest signed turn. For a target at +x while facing
                // 0, the angle is 90, clamped to 12.
                float angle = Mathf.DeltaAngle(transform.eulerAngles.y, Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg);
                transform.Rotate(0, Mathf.Clamp(angle, -step, step), 0);
            }
        }
    }

    Transform FindTarget()
    {
        // Unity's bool test skips a missing or destroyed ball; with no target found, the CPU car
        // drives straight.
        if (finderType == FinderType.BALL && BallManager.Instance.Ball)
        {
            return BallManager.Instance.Ball.transform;
        }
        if (finderType == FinderType.PLAYER && GamePlayManager.Instance.Player)
        {
            return GamePlayManager.Instance.Player.transform;
        }
        return null;
    }

    public void AddForces()
    {
        rigibody.AddForce(transform.forward * force, ForceMode.Impulse);
    }

    public void FreezeCar(bool freeze)
    {
        carState = freeze ? CarStates.FREEZE : CarStates.NONE;
        if (freeze)
        {
            // Velocity is zeroed before the body becomes kinematic, so an unfrozen car starts from
            // rest.
            rigibody.velocity = Vector3.zero;
        }
        rigibody.isKinematic = freeze;
    }

    public PlayerType Playertype
    {
        get
        {
            return this.playertype;
        }
        set
        {
            this.playertype = value;
        }
    }

    public Team PlayerTeam
    {
        get
        {
            return this.playerTeam;
        }
        set
        {
            this.playerTeam = value;
        }
    }

    public FinderType FinderType
    {
        get
        {
            return this.finderType;
        }
        set
        {
            this.finderType = value;
        }
    }

    public float MovementSpeed
    {
        get
        {
            return this.movementSpeed;
        }
        set
        {
            this.movementSpeed = value;
        }
    }

    public bool CanRotate
    {
        set
        {
            this.canRotate = value;
        }
    }

    public Animator Animator
    {
        get
        {
            return this.animator;
        }
    }
}
