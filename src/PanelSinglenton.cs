using UnityEngine;

public class PanelSinglenton<T> : Panel where T : Panel
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
