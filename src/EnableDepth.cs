/*
 * On start, makes the camera on this object render a depth texture. It also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EnableDepth : MonoBehaviour
{
    private Camera cam;
    private void Start()
    {
		cam = GetComponent<Camera>();

		cam.depthTextureMode = DepthTextureMode.Depth;
    }
}
