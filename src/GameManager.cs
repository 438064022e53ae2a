/*
 * Runs the round through a shared Instance: Awake freezes time and hides the reset button, and
 * StartGame unfreezes time and turns on boat controls and the wave spawner. ShowVictoryScreen
 * freezes time again and scores the boxes still aboard. ResetGame freezes time, shows the main
 * menu and puts waves, boat and boxes back to their start.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{
    private static string SCORE_FIELD_CONTENT = "Boxes Collected: {0}";

    public Button ResetButton;
    public GameObject MainMenuPanel;
    public GameObject VictoryPanel;
    public Text scoreFieldText;
    public GameObject WaveSpawner;
    public Vector3 PlayerSpawnPoint;
    public GameObject BoxHolder;
    private int PlayerCoins;

    public AudioClip[] BoxFallingSounds;

    public int roundScore = 0;


    public static GameManager Instance { get; set; }

    // Use this for initialization
    void Awake()
    {
        // The first GameManager to wake becomes Instance; later ones leave it unchanged.
        if (Instance == null)
            Instance = this;

        // Time.time and physics stay still from the first frame until StartGame sets timeScale
        // back to 1.
        Time.timeScale = 0;

        ResetButton.gameObject.SetActive(false);
    }

    void Update()
    {
    }


    public void StartGame()
    {
        Time.timeScale = 1;
        this.ResetButton.interactable = true;
        MainMenuPanel.SetActive(false);
        PlayerBoat.Instance.EnableControllers(true);
        WaveSpawner.SetActive(true);
        this.ResetButton.gameObject.SetActive(true);
    }

    public void ShowVictoryScreen()
    {
        Time.timeScale = 0;
        this.ResetButton.interactable = false;
        VictoryPanel.SetActive(true);
        this.ResetButton.gameObject.SetActive(false);
        // Boxes at y 0 or below went overboard, even those still waiting to be destroyed.
        this.roundScore = GetDeliveredBoxesCount();
        UpdateScoreField();
    }

    public void ResetGame()
    {
        Debug.Log("Reseting...");
        // Stays frozen on the menu until StartGame runs.
        Time.timeScale = 0;
        this.ResetButton.gameObject.SetActive(false);
        MainMenuPanel.SetActive(true);
        VictoryPanel.SetActive(false);

        ResetWaveSpawner();
        ResetPlayer();
        ResetBoxes();
    }

    private void ResetBoxes()
    {
        int i = 0;
        // Positions are matched to BoxHolder's children by order, so BoxPositions needs at least
        // one entry per child or the indexing throws.
        Vector3[] boxInitialPositions = this.BoxHolder.GetComponent<BoxHolder>().BoxPositions;
        foreach (Transform child in this.BoxHolder.transform)
        {
            // Boxes are reactivated, a pending fall called off, and their velocity and rotation
            // cleared, so each restarts at rest.
            child.gameObject.SetActive(true);
            child.gameObject.GetComponent<Box>().Restore();
            child.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            child.gameObject.transform.position = boxInitialPositions[i];
            child.gameObject.transform.rotation = Quaternion.identity;
            Debug.Log(child.gameObject.name + " " + child.gameObject.transform.position);
            i++;
        }
    }

    public void ResetPlayer()
    {
        PlayerBoat.Instance.transform.position = PlayerSpawnPoint;
        PlayerBoat.Instance.transform.rotation = Quaternion.identity;
        PlayerBoat.Instance.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        // Controls stay off after a reset until StartGame enables them again.
        PlayerBoat.Instance.EnableControllers(false);
    }

    private void ResetWaveSpawner()
    {
        // Children are gathered first, then destroyed in a separate pass.
        System.Collections.Generic.List<GameObject> waves = new System.Collections.Generic.List<GameObject>();

        foreach (Transform child in this.WaveSpawner.transform)
        {
            waves.Add(child.gameObject);
        }

        // Each destroyed wave is reported once, so WaveSpawner's live count drops by the number of
        // children before the spawner is deactivated.
        for (int i = 0; i < waves.Count; i++)
        {
            this.WaveSpawner.GetComponent<WaveSpawner>().NotifyWaveDestruction();
            Destroy(waves[i]);
        }

        this.WaveSpawner.SetActive(false);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Counts BoxHolder children above y 0; for example, three of five boxes still above the
    /// waterline gives 3.
    /// </summary>
    public int GetDeliveredBoxesCount()
    {
        int count = 0;
        foreach (Transform child in this.BoxHolder.transform)
        {
            if (child.position.y > 0)
                count++;
        }
        return count;
    }


    public void UpdateScoreField()
    {
        // With roundScore 3 this shows "Boxes Collected: 3".
        scoreFieldText.text = string.Format(SCORE_FIELD_CONTENT, this.roundScore.ToString());
    }
}
