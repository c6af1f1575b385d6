/*
 * Singleton that ends a round. EndGame waits one second and then calls GunController's EndGame,
 * while ToMainMenu loads the main menu and ends the round at once. A second instance destroys its
 * own game object in Awake.
 */
using UnityEngine;

public class EndGameController : MonoBehaviour
{
    public static EndGameController Instance;
    public int LevelExp;
    public dfPanel EndGamePanel;
    public float TimeScaleBase;
    public GameObject Player;
    void Awake()
    {
        // Only the first live instance is kept, so Instance keeps pointing at it.
        if (Instance)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }
	// Use this for initialization
	void Start () {
        TimeScaleBase = Time.timeScale;
        Player = GameObject.FindGameObjectWithTag("Player");
	}
    void EndGamePanelVisiblity(bool active)
    {
        if (active)
        {
            // Showing the panel deactivates the player, but hiding it does not reactivate the
            // player.
            Player.gameObject.SetActive(false);
            EndGamePanel.IsEnabled = true;
            EndGamePanel.IsVisible = true;
        }
        else
        {
            EndGamePanel.IsEnabled = false;
            EndGamePanel.IsVisible = false;
        }
    }
    void End()
    {
        GunController.Instance.EndGame();
    }
    // Update is called once per frame
    void Update ()
    {

	}
    public void EndGame()
    {
        Invoke("End", 1);
    }
    public void ToMainMenu()
    {
        MainController.Instance.LoadMainMenuLevel();
         GunController.Instance.EndGame();
    }
}
