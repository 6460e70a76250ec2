/*
 * Drives the main menu: a title screen that gives way to the menu on input, a settings panel
 * toggled by buttons, and scene loading run as a coroutine that logs progress until the scene is
 * loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;


public class Menu : MonoBehaviour
{
    [SerializeField] private GameObject settingsPanel;
    [SerializeField] private GameObject titleScreen;
    [SerializeField] private GameObject menu;
    public void ActiveSettings()
    {
        settingsPanel.SetActive(true);
    }
    public void DisableSettings()
    {
        settingsPanel.SetActive(false);
    }
    public void OnApplicationQuit()
    {
        Application.Quit();
    }
    public void PassTitleScreen(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            titleScreen.SetActive(false);
            menu.SetActive(true);
        }
    }

    public void LoadLevel(string scene)
    {
        StartCoroutine(LoadAsync(scene));
    }

    private IEnumerator LoadAsync(string scene)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(scene);

        while(!operation.isDone)
        {
            // Progress is divided by 0.9 and clamped, so a raw 0.45 logs 50 and anything from 0.9
            // up logs 100.
            float progress = Mathf.Clamp01(operation.progress / 0.9f) * 100f;
            Debug.Log(progress);
            yield return null;
        }
    }
}
