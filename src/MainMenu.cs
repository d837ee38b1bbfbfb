/*
 * Handlers for main-menu actions: loading a scene by name, quitting, showing the settings object
 * and opening a web page in the browser.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// This class only ever activates this object.
    /// </summary>
    public GameObject settings;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LoadScene(string scene)
    {
        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// Coroutine that prefixes the name with "Scenes/", unlike LoadScene, and yields once per frame
    /// until loading finishes.
    /// </summary>
    IEnumerator LoadSceneAsync(string scene)
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Scenes/" + scene);
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void OpenSettings()
    {
        settings.SetActive(true);
    }

    public void OpenWebsite()
    {
        Application.OpenURL("http://www.studio.example/");
    }
}
