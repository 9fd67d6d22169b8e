using UnityEngine;

public class AudioScriptDestroy : MonoBehaviour
{
    private GameObject newaudio;

    void Start()
    {
        // Removes the persistent audio object, if one is tagged "Audio", when this scene starts.
        newaudio = GameObject.FindWithTag("Audio");
        Destroy(newaudio);
    }
}
