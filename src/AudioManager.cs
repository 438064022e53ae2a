using UnityEngine;

/// <summary>
/// Enables every AudioSource on this object once at start, whatever its saved state.
/// </summary>
public class AudioManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        AudioSource[] sources = gameObject.GetComponents<AudioSource>();

        foreach (AudioSource source in sources)
        {
            source.enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
