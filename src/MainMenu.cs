/*
 * Drives the main menu. Each button shows its score, settings or credits panel, and the back
 * button hides all three. Play loads scene1 as the only scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject creditsPanel;
    public GameObject SettingsPanel;
    public GameObject ScorePanel;


    public UIManager uiInstanciate;
    public AudioManager Am;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Scorer()
    {
    }


    public void ScoreButton()
    {
        ScorePanel.SetActive(true);
    }

    public void SettingsButton()
    {
        SettingsPanel.SetActive(true);
    }

    public void CreditsButton()
    {
        creditsPanel.SetActive(true);
    }

    public void BackButton()
    {
        creditsPanel.SetActive(false);
        SettingsPanel.SetActive(false);
        ScorePanel.SetActive(false);

    }

    public void Play()
    {
        SceneManager.LoadScene("scene1", LoadSceneMode.Single);
        // Time scale goes back to 1 so that a run started after pausing, which sets it to 0, is
        // not frozen.
        Time.timeScale = 1;
    }




}
