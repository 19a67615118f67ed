using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public Text scoreText;
    public Text scoreGameOverText;
    public int score;
    public Text highScoreText;
    public int highScoreCounter;

    public GameObject SettingsPanelLevel1;

    public Text stageText;
    public GameObject StagesText;

    public GameObject gameOverPanel;
    public GameObject PausePanel;
    private bool gameOver;

    public AudioManager Am;

    void Start()
    {

        highScoreCounter = PlayerPrefs.GetInt("HighScore");
        score = 0;
        // One point every 0.5 s after a 1 s delay, so 25 is reached at 13 s; with timeScale 0 the
        // invoke does not fire, so pausing stops scoring.
        InvokeRepeating("scoreUpdate", 1, 0.5f);
    }

    public void Update()
    {
        // Refreshed every frame; both score labels always show the same value.
        scoreGameOverText.text = " " + score;
        scoreText.text = " " + score;
        highScoreText.text = " " + highScoreCounter;
    }

    //respponsavel por informar o plauer o tempo em que chegou de distancia 
    public void GameOver()
    {
        gameOver = true;
        gameOverPanel.SetActive(true);
    }

    //responsavel por add o score para executar a score de que estiver a ser feita 
    private void scoreUpdate()
    {
        // After game over the score freezes, but the invoke keeps running until the scene reloads.
        if (!gameOver)
        {
            score++;
            // Each stage banner shows at one score and hides a few points later, e.g. Stage 1 from
            // 25 to 28, about 1.5 s.
            if (score == 25)
            {
                stageText.text = "Stage 1";
                StagesText.SetActive(true);
            }
            else if (score == 28)
            {
                StagesText.SetActive(false);
            }
            else if (score == 45)
            {
                stageText.text = "Stage 2";
                StagesText.SetActive(true);
            }
            else if (score == 48)
            {
                StagesText.SetActive(false);
            }
            else if (score == 65)
            {
                stageText.text = "Stage 3";
                StagesText.SetActive(true);
            }
            else if (score == 68)
            {
                StagesText.SetActive(false);
            }
            else if (score == 105)
            {
                stageText.text = "Stage 4";
                StagesText.SetActive(true);
            }
            else if (score == 109)
            {
                StagesText.SetActive(false);
            }
            else if (score == 160)
            {
                stageText.text = "Stage 5!!!";
                StagesText.SetActive(true);
            }
            else if (score == 165)
            {
                StagesText.SetActive(false);
            }

        }
        // Saves as soon as the record is beaten, so quitting mid-run keeps it.
        if (score > highScoreCounter)
        {
            highScoreCounter = score;
            PlayerPrefs.SetInt("HighScore", highScoreCounter);
        }


    }

    //esta parte eh responsavel por renderizar e enviar o player para a scena principal
    public void Play()
    {
        Am.Clicks.Play();
        SceneManager.LoadScene("scene1", LoadSceneMode.Single);
        // Still applies, since the scene switch completes on the next frame.
        Time.timeScale = 1;

        
    }
    //esta parte eh responsavel por renderizar e enviar o player para o menu principal
    public void Menu()
    {
        Am.Clicks.Play();
        SceneManager.LoadScene("menuGame", LoadSceneMode.Single);
        Am.CarSound.Stop();

    }
    //esta parte eh responsavel por renderizar e enviar o player para a scena novamente
    public void Replay()
    {
        Am.Clicks.Play();
        SceneManager.LoadScene("scene1", LoadSceneMode.Single);
        Time.timeScale = 1;
    }
    // esta parte eh responvel por client a pausa no jogo
    public void Pause()
    {
        // Toggles only on exactly 1 or 0; any other timeScale leaves the pause state unchanged.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
            PausePanel.SetActive(true);
            Am.CarSound.Stop();
            Am.Clicks.Play();
        }
        else if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            PausePanel.SetActive(false);
            Am.CarSound.Play();
            Am.Clicks.Play();

        }
    }

    // activa o panel do menu de settings   
    public void SettingsButton()
    {
        SettingsPanelLevel1.SetActive(true);
        Am.Clicks.Play();

    }
    
    //esta parte eh responvel por enviar o usuario para tras ao precisando dle clicar no X
    public void BackBuuton()
    {
        SettingsPanelLevel1.SetActive(false);
        Am.Clicks.Play();


    }
}
