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
            // Where following would take the camera to minimunY or below it stays put, and it
            // follows again once the player is back up.
            if((player.transform.position + offset).y <= minimunY)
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
