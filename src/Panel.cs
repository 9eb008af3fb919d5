/*
 * Open shows the panel by activating its object, while Close destroys it rather than hiding it.
 */
using UnityEngine;

public class Panel : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
