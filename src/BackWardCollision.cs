/*
 * Declares a MonoBehaviour component that has no fields or methods of its own.
 */
using UnityEngine;
using UnityEngine.Events;


public class BackWardCollision : MonoBehaviour
{

}
