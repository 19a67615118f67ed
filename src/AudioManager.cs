/*
 * Holds the game's audio sources for other scripts to play or stop, and on start shows the saved
 * high score.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public UIManager UIInstanciate;
    public Text highScore;

    public AudioSource CarSound;
    public AudioSource CarCrash;
    public AudioSource GameSound;
    public AudioSource Clicks;

    void Start()
    {
        highScore.text = " " + PlayerPrefs.GetInt("HighScore");
    }

}
