/*
 * Opens a rating popup after a time delay, unless the user has already rated.
 */
using UnityEngine;
using UnityEngine.Events;

public class RateManager : PanelOpener
{
    [Header("SCRIPTABLES")]
    [SerializeField]
    ScriptableLocal scriptableLocal;


    [Header("TIME")]
    [SerializeField]
    float time;

    [Header("EVENTS")]
    [SerializeField]
    UnityEvent onRate;

    void Update()
    {
        TimeRate();
    }

    void TimeRate()
    {
        // Time only counts while RateShow is 0 and no popup is open, so the prompt waits until an
        // open popup closes.
        if (time >= scriptableLocal.Rate.RateTime && scriptableLocal.Rate.RateShow == 0 && !popup)
        {
            // The timer restarts at zero, so while RateShow stays 0 the prompt comes back after
            // another full RateTime.
            time = 0;
            onRate.Invoke();
            OpenPopup();
        }
        else if (time < scriptableLocal.Rate.RateTime && scriptableLocal.Rate.RateShow == 0 && !popup)
        {
            time += Time.deltaTime;
        }
    }

}
