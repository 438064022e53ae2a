using UnityEngine;

public class PlayButtonHandler : MonoBehaviour
{
    /// <summary>
    /// Static, so it stays set across scene reloads within one run.
    /// </summary>
    public static bool hasPlayed = false;
    public GameObject menu;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPlay()
    {
        PlayButtonHandler.hasPlayed = true;
        menu.SetActive(false);
    }
}
