/*
 * Switches the "MusicFx" exposed AudioMixer parameter between 0 and -80 and stores the value in
 * ScriptableLocal.Music. Toggle flips the state, writes it and updates the two buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;


public class MusicManager : MonoBehaviour {
    [SerializeField]
    ScriptableLocal scriptableLocal;


    [SerializeField]
    private AudioMixer audioMixer;

    [SerializeField]
    private Button toggleSoundOnMusic;
    [SerializeField]
    private Button toggleSoundOffMusic;

    private bool m_on;
    
	void OnEnable () {
        audioMixer.SetFloat("MusicFx", scriptableLocal.Music);
        // Only an exact 0 counts as on; -80 or any other stored value counts as off.
        if (scriptableLocal.Music == 0)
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
            // While music is on, only the off button is interactable, and the reverse while it is
            // off.
            toggleSoundOffMusic.interactable = active;
            toggleSoundOnMusic.interactable = !active;
        }
    }


    public void Toggle()
    {
        m_on = !m_on;

        if(m_on)
        {
            scriptableLocal.Music = 0;
        }
        else
        {
            scriptableLocal.Music = -80;
        }
        audioMixer.SetFloat("MusicFx",scriptableLocal.Music);
        ToggleButtons(m_on);
    }
}
