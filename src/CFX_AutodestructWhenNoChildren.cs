using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour
{
    // Update is called once per frame
    private void Update()
    {
        // Destroys the holder once every child is gone or reparented.
        if (transform.childCount == 0)
        {
            Destroy(gameObject);
        }
    }
}
