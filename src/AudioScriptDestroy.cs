/*
 * On start, destroys the first object the tag search finds tagged Audio.
 */
using UnityEngine;

public class AudioScriptDestroy : MonoBehaviour
{
    void Start()
    {
        Destroy(GameObject.FindWithTag("Audio"));
    }
}
