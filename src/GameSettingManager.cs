using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings panel's volume slider; the saved volume applies to every sound.
/// </summary>
public class GameSettingManager : MonoBehaviour
{
    [SerializeField]
    private Slider volumeSlider;

    void Start()
    {
        AudioListener.volume = PlayerPrefs.GetFloat("Volume", 1f);
    }

    public void OpenSettings()
    {
        volumeSlider.value = PlayerPrefs.GetFloat("Volume", 1f);
    }

    public void SaveSettingsAndClose()
    {
        PlayerPrefs.SetFloat("Volume", volumeSlider.value);
        AudioListener.volume = volumeSlider.value;
    }
}
