using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base ball: Player- or Area-tagged collisions push it away horizontally; subclasses override
/// OnCollisionEnter to add effects per type.
/// </summary>
public class BallBehaviour : MonoBehaviour {

    [SerializeField, Header("COMPONENTS")] protected Rigidbody rigibody;
    [SerializeField, Header("PROPERTIES")] protected BallType ballType;
    [SerializeField, Header("EVENTS")] protected UnityEvent onHit;

    private Transform player;

    [SerializeField] protected float force = 0.3f;

    protected virtual void OnCollisionEnter(Collision c)
    {
        ApplyForce(c,force,ForceMode.Impulse, ballType); //Aplicas fuerza
    }

    //Método que aplica fuerzas. En este caso, la pelota tiene que alejarse en dirección al jugador que le a golpeado.
    public void ApplyForce(Collision c, float force,  ForceMode forcemode, BallType balltype)
    {
        if (c.gameObject.tag == "Player")
        {
            // Keeps the last Player that hit the ball; null until the first Player hit.
            player = c.transform; //Guarda el transform del player
            Vector3 forwardDiference = (c.contacts[0].point - transform.position); //Diferencia de posiciones de la pelota contacto-transform
            forwardDiference = -forwardDiference.normalized; //Invertimos el vector y lo normalizamos porque es una dirección
            float tmForce = force + UnityEngine.Random.Range(0, 0.3f);
            // Y is dropped to keep the push flat, without renormalizing, so steep contacts push
            // less. Magnitude lies between force and force+0.3, e.g. 0.3 gives 0.3–0.6.
            rigibody.AddForce(new Vector3(forwardDiference.x, 0,forwardDiference.z) * tmForce , forcemode);
            onHit.Invoke();
        }
        // Area hits push the same way but leave Player unchanged.
        if(c.gameObject.tag == "Area")
        {
            Vector3 forwardDiference = (c.contacts[0].point - transform.position);
            forwardDiference = -forwardDiference.normalized; 
            float tmForce = force + UnityEngine.Random.Range(0, 0.3f);
            rigibody.AddForce(new Vector3(forwardDiference.x, 0, forwardDiference.z) * tmForce, forcemode);
            onHit.Invoke();
        }
    }

    public Rigidbody RigiBody
    {
        get
        {
            return rigibody;
        }
    }

    public Transform Player
    {
        get
        {
            return player;
        }
    }

    public BallType BallType
    {
        get
        {
            return ballType;
        }
    }

}
