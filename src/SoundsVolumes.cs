/*
 * Binds a slider to global volume. On wake the saved volume, default 1, sets the slider, and each
 * frame the slider value is applied and saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundsVolumes : MonoBehaviour
{
    public Slider Volume;

    public AudioSource myMusic;

    void Awake()
    {
        Volume.value = 1f;
        AudioListener.volume = PlayerPrefs.GetFloat("volume", 1f);
        Volume.value = AudioListener.volume;

    }

    // Update is called once per frame
    void Update()
    {
        AudioListener.volume = Volume.value;
        PlayerPrefs.SetFloat("volume", AudioListener.volume);
    }
}
