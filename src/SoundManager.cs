/*
 * Gives other code a singleton through which it can stop one AudioSource assigned in the
 * inspector.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    [SerializeField]
    AudioSource audisource;



    public void StopSound()
    {
        audisource.Stop();
    }
}
