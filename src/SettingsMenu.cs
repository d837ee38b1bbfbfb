/*
 * Keeps a set of quality toggles in line with the saved quality preference and applies new choices
 * to the engine's quality level. The toggle array order must match quality level indices.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour
{
    public Toggle[] qualityLevel;

    // Start is called before the first frame update
    void Start()
    {
        UpdateQualityPrefMenu();
    }

    public void UpdateQualityPrefMenu()
    {
        // With no saved preference, GetInt returns 0, so the first toggle is switched on and the
        // rest off.
        int currentQuality = PlayerPrefs.GetInt("Quality");

        int step = 0;
        foreach (Toggle qual in qualityLevel)
        {

            // An out-of-range saved value switches every toggle off.
            if (step == currentQuality)
            {
                qual.isOn = true;
            }
            else
            {
                qual.isOn = false;
            }
            step++;
        }
    }

    public void SetQualityPrefs(int quality)
    {
        // Saving before applying lets the choice be read back later by UpdateQualityPrefMenu.
        PlayerPrefs.SetInt("Quality", quality);
        PlayerPrefs.Save();

        QualitySettings.SetQualityLevel(quality);
    }

    public void CloseSettings()
    {
        gameObject.SetActive(false);
    }
}
