/*
 * Runs the race between an alien and the player's cursor ship. Each frame the alien moves along x.
 * If it passes the ship the game is lost, and if the ship reaches home it is won. Both endings
 * stop play, silence the audio and fade in the end panel. After a delay they arm a restart, so any
 * key reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Progression : MonoBehaviour
{
    private Transform alien;
    private Transform ship;
    private Transform home;
    /// <summary>
    /// Together with blockInput this gives three states: playing (both false), ending in progress
    /// (blockInput true) and waiting for a restart key (IsGameOver true, blockInput false).
    /// </summary>
    public bool IsGameOver = false;
    private bool blockInput = false;
    private Spaceship spaceShip;

    private void Awake()
    {
        alien = transform.Find("Alien");
        ship = transform.Find("Cursor");
        home = transform.Find("Home");

        spaceShip = GameObject.Find("Spaceship").GetComponent<Spaceship>();
    }

    private void Update()
    {
        // Nothing moves while the title is up, so the alien cannot advance before the player
        // starts.
        if (TitleScreen.Screen.IsShown)
            return;

        if (IsGameOver || blockInput)
        {
            if (!blockInput)
            {
                if (Input.anyKeyDown)
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }

            return;
        }

        // Scaled by frame time, the alien covers 0.09 units per second, about 0.0015 per frame at
        // 60 fps.
        alien.Translate(0.09f * Time.deltaTime, 0.0f, 0.0f);

        if (alien.transform.position.x > ship.transform.position.x)
            GameOver();

        if (ship.transform.position.x >= home.transform.position.x)
            Win();
    }

    /// <summary>
    /// Backward steps are larger than forward ones, so two forward (0.6) and one backward (-0.5)
    /// net only 0.1.
    /// </summary>
    public void MoveShipForwards()
    {
        ship.transform.Translate(0.3f, 0, 0);
    }

    public void MoveShipBackwards()
    {
        ship.transform.Translate(-0.5f, 0, 0);
    }

    private void GameOver()
    {
        blockInput = true;

        Transform gameOver = transform.parent.Find("GameOver");
        Camera.main.transform.position = new Vector3(0, 0, -10.0f);
        gameOver.gameObject.SetActive(true);

        spaceShip.AudioSource.loop = false;
        GameObject.Find("Sounds").GetComponentInChildren<AudioSource>().Stop();

        foreach (AudioSource source in GameObject.Find("MissionAnchors").GetComponentsInChildren<AudioSource>())
            source.volume = 0.0f;

        if (GameObject.Find("CanvasOnScreen").transform.childCount > 0)
            Destroy(GameObject.Find("CanvasOnScreen").transform.GetChild(0).gameObject);

        spaceShip.AudioSource.clip = Sounds.GameOver;
        spaceShip.AudioSource.Play();

        // A bit of animation
        CanvasRenderer gameOverCanvas = gameOver.GetComponent<CanvasRenderer>();
        new ProgressionFloat(0.0f, 1.0f, 1.5f, x => gameOverCanvas.SetAlpha(x), null);

        // Restart mechanics
        new ProgressionFloat(0.0f, 1.0f, 2.0f, x => { }, () =>
        {
            Camera.main.transform.position = new Vector3(0, 0, -10.0f);
            // Clearing blockInput while IsGameOver is set is what lets the next key press in
            // Update reload the scene.
            IsGameOver = true;
            blockInput = false;
        });
    }

    private void Win()
    {
        blockInput = true;

        Transform gameOver = transform.parent.Find("GameOver");
        Camera.main.transform.position = new Vector3(0, 0, -10.0f);
        gameOver.gameObject.SetActive(true);

        spaceShip.AudioSource.loop = false;
        GameObject.Find("Sounds").GetComponentInChildren<AudioSource>().Stop();

        foreach (AudioSource source in GameObject.Find("MissionAnchors").GetComponentsInChildren<AudioSource>())
            source.volume = 0.0f;

        if (GameObject.Find("CanvasOnScreen").transform.childCount > 0)
            Destroy(GameObject.Find("CanvasOnScreen").transform.GetChild(0).gameObject);

        // Unlike GameOver, the win sound is played as a one-shot at reduced volume after the
        // ship's current clip is stopped.
        spaceShip.AudioSource.Stop();
        spaceShip.AudioSource.volume = 0.15f;
        spaceShip.AudioSource.PlayOneShot(Sounds.Moar);

        // Swaps the panel's message image, so the same GameOver panel also serves as the win
        // screen.
        GameObject.Find("GameOver/Message").GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Images/GAGNÉ");

        // A bit of animation
        CanvasRenderer gameOverCanvas = gameOver.GetComponent<CanvasRenderer>();
        new ProgressionFloat(0.0f, 1.0f, 1.5f, x => gameOverCanvas.SetAlpha(x), null);

        // Restart mechanics
        new ProgressionFloat(0.0f, 1.0f, 2.0f, x => {  }, () =>
        {
            Camera.main.transform.position = new Vector3(0, 0, -10.0f);
            IsGameOver = true;
            blockInput = false;
        });
    }
}
