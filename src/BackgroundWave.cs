using UnityEngine;

public class BackgroundWave : MonoBehaviour
{
    public bool foreWave = false;
    public float direction = 1f;
    public float waveMaxHeight = 1f;
    public float waveMaxWidthBeforeExpire = 35.4f;
    public float waveSpeed = 1f;

    private Vector3 leftSpawnPoint;
    private Vector3 rightSpawnPoint;

    private void Start()
    {
        // Fore and back waves use slightly different chunk widths.
        if (foreWave)
        {
            this.leftSpawnPoint = new Vector3(-23.64f, 0, 0);
            this.rightSpawnPoint = new Vector3(23.64f, 0, 0);
        }
        else
        {
            this.leftSpawnPoint = new Vector3(-23.68f, 0, 0);
            this.rightSpawnPoint = new Vector3(23.68f, 0, 0);
        }
    }


    // Update is called once per frame
    void Update()
    {
        UpdateWaveBalance();
        RecycleWaveChunk();
    }

    private void RecycleWaveChunk()
    {
        // The boat is the anchor. With fore offsets, a chunk more than 70.92 left of the boat
        // jumps 118.2 right, and the reverse on the other side.
        if (this.transform.position.x <= PlayerBoat.Instance.transform.position.x + 3 * this.leftSpawnPoint.x)
        {
            this.transform.position += 5 * rightSpawnPoint;
        }
        else if (this.transform.position.x >= PlayerBoat.Instance.transform.position.x + 3 * this.rightSpawnPoint.x)
        {
            this.transform.position += 5 * leftSpawnPoint;
        }

    }

    private void UpdateWaveBalance()
    {
        // Uses unscaled time, so chunks keep bobbing while timeScale is 0 on the menu and victory
        // screen.
        float offset = this.direction * (waveMaxHeight * Mathf.Cos(Time.unscaledTime * waveSpeed));
        transform.position = new Vector3(transform.position.x, transform.position.y + offset, transform.position.z);
    }
}
