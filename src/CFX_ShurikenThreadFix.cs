/*
 * On enable, stops and clears every particle system on this object and its children. It waits one
 * frame, then plays them all again from an empty state.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;

    private void OnEnable()
    {
        systems = this.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in systems)
        {
            ps.Stop(true);
            ps.Clear(true);
        }
        StartCoroutine("WaitFrame");
    }

    private IEnumerator WaitFrame()
    {
        // Yielding null resumes the coroutine on the next frame.
        yield return null;
        foreach (ParticleSystem ps in systems)
        {
            ps.Play(true);
        }
    }
}
