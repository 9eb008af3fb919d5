/*
 * Switches the "SoundFx" exposed AudioMixer parameter between 0 and -80 and keeps the value in
 * ScriptableLocal.Sound. The on and off buttons are set so only the one that changes the state can
 * be clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;


public class FXManager : MonoBehaviour
{
    [SerializeField]
    ScriptableLocal scriptableLocal;

    [SerializeField]
    private AudioMixer audioMixer;

    [SerializeField]
    private Button toggleSoundOnMusic;

    [SerializeField]
    private Button toggleSoundOffMusic;

    private bool m_on;

    void OnEnable()
    {
        audioMixer.SetFloat("SoundFx", scriptableLocal.Sound);
        // Only an exact 0 counts as on; any other stored value, such as -80, counts as off.
        if (scriptableLocal.Sound == 0)
        {
            m_on = true;
        }
        else
        {
            m_on = false;
        }
        ToggleButtons(m_on);
    }

    void ToggleButtons(bool active)
    {
        if (toggleSoundOnMusic && toggleSoundOffMusic)
        {
            // While sound is on, only the off button is interactable, and the reverse while it is
            // off.
            toggleSoundOffMusic.interactable = active;
            toggleSoundOnMusic.interactable = !active;
        }
    }


    public void Toggle()
    {
        // Toggle flips m_on first, then writes the value that matches the new state and pushes it
        // to the mixer.
        m_on = !m_on;

        if (m_on)
        {
            scriptableLocal.Sound = 0;
        }
        else
        {
            scriptableLocal.Sound = -80;
        }
        audioMixer.SetFloat("SoundFx", scriptableLocal.Sound);
        ToggleButtons(m_on);
    }

}
