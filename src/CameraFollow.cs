using UnityEngine;

public class CameraFollow : Singleton<CameraFollow>
{
    [SerializeField, Header("PLAYER")] private GameObject player;
    [SerializeField, Header("PROPERTIES")] private Vector3 offset;
    [SerializeField] private RectTransform recttransform;
    [SerializeField] private int minimunY = 6;

    /// <summary>
    /// LateUpdate, so the player has finished moving this frame.
    /// </summary>
    private void LateUpdate()
    {
        Follow();
    }

    private void Follow()
    {
        if (player != null)
        {
            // Once y reaches minimunY the camera stops moving, so following resumes only if
            // something else lifts it.
            if(transform.position.y <= minimunY)
            {
                return;
            }

            transform.position = player.transform.position + offset;
        }
    }

    public GameObject Player
    {
        set
        {
            player = value;
        }
    }
}
