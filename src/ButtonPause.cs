/*
 * Raises onPause when Escape is pressed, and offers public handlers that toggle Time.timeScale or
 * set it back to 1.
 */
using UnityEngine;
using UnityEngine.Events;

public class ButtonPause : MonoBehaviour
{
    [SerializeField] private UnityEvent onPause;

    /// <summary>
    /// onPause fires when the back button (Escape) is pressed.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Pause();
    }

    private void Pause()
    {
        onPause.Invoke();
    }

    public void Resume()
    {
        // Only a scale of exactly 1 becomes 0. Any other value, such as 0 or 0.5, becomes 1.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public void TimeOne()
    {
        Time.timeScale = 1;
    }


}
