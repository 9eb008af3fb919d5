using UnityEngine;

/// <summary>
/// Marker of a ball in play; the ball and its marker leave play together.
/// </summary>
public class OffScreenIndicator : MonoBehaviour
{
    public void DestroyIndicator()
    {
        Destroy(gameObject);
    }
}
