/*
 * Orbits this object around rotationCenter about the world up axis, at speed degrees per second,
 * while the shared rotating flag is set.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
    /// <summary>
    /// Static, so one change pauses or resumes every instance at once.
    /// </summary>
    public static bool rotating = true;

    public Transform rotationCenter;
    public float speed = 30;

    // Update is called once per frame
    private void Update()
    {
        if (rotating)
        {
            transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
        }
    }
}
