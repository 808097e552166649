/*
 * Loads the Login scene as soon as this object starts.
 */
using UnityEngine;

public class TestScene : MonoBehaviour
{
    private void Start()
    {
        Scenes.Login.Load();
    }
}
