/*
 * Spawns splashPrefab where any collider tagged "Player" enters this trigger.
 */
using UnityEngine;
public class SplashManager : MonoBehaviour
{
    [SerializeField]
    GameObject splashPrefab;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            Instantiate(splashPrefab, other.transform.position, new Quaternion(90, 0, 0, 0));
        }
    }
}
