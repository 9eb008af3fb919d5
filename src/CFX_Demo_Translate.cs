/*
 * On start, gives the object a random orientation masked by rotation. Each frame it then moves
 * along axis in its own space at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public float speed = 30;
    public Vector3 rotation = Vector3.forward;
    public Vector3 axis = Vector3.forward;
    public bool gravity = false;
    private Vector3 dir;

    // Use this for initialization
    private void Start()
    {
        dir = new Vector3(Random.Range(0, 360f), Random.Range(0, 360f), Random.Range(0, 360f));
        // Component-wise multiply: with the default forward mask, only the Z angle stays random
        // and X and Y become 0.
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }

    // Update is called once per frame
    private void Update()
    {
        transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }
}
