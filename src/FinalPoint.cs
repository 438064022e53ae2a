using UnityEngine;

public class FinalPoint : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnCollisionEnter2D(Collision2D col)
    {
        // Only colliders tagged Player end the round.
        if (col.collider.CompareTag("Player"))
        {
            GameManager.Instance.ShowVictoryScreen();
        }
    }
}
