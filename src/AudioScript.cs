/*
 * Keeps one instance of this object alive across scene loads, and in Awake destroys any later
 * copy.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour
{
    private static AudioScript instance;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(transform.gameObject);
        }
    }
}
