/*
 * Creates a popup from a prefab under the scene's canvas and forwards open and close calls to its
 * Panel component. The canvas is looked up once in Awake.
 */
using UnityEngine;

public class PanelOpener : MonoBehaviour
{
    public GameObject popupPrefab;
    protected Canvas m_canvas;

    [HideInInspector]
    public GameObject popup;

    protected void Awake()
    {
        // Looks up the scene object whose name is exactly "Canvas".
        m_canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
    }

    /// <summary>
    /// Open the prefab popup
    /// </summary>
    public virtual void OpenPopup()
    {
        popup = Instantiate(popupPrefab);
        popup.SetActive(true);
        if (m_canvas)
            popup.transform.SetParent(m_canvas.transform, false);
        popup.GetComponent<Panel>().Open();
    }

    /// <summary>
    /// Close the prefab popup
    /// </summary>
    public virtual void ClosePopup()
    {
        // Only the most recent popup is tracked; a second OpenPopup replaces that reference.
        if (popup)
            popup.GetComponent<Panel>().Close();
    }


}
