/*
 * Empty MonoBehaviour base class that Singleton<T> derives from.
 */
using UnityEngine;

public class SingletonBehaviour : MonoBehaviour
{
}
