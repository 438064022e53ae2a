using UnityEngine;

/// <summary>
/// Adding this component has no effect; both callbacks are empty.
/// </summary>
public class InputHandler : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
