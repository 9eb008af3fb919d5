using UnityEngine;

public class CFX_AutoRotate : MonoBehaviour
{
    public Vector3 rotation;
    public Space space = Space.Self;

    // Update is called once per frame
    private void Update()
    {
        // rotation is degrees per second per axis, scaled by frame time.
        transform.Rotate(rotation * Time.deltaTime, space);
    }
}
