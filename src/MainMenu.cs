/*
 * Menu actions that load the game or credits scene named in the inspector, or quit;
 * Application.Quit has no effect in the editor.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public string gameScene;
    public string creditsScene;

    public void StartGame()
    {
        Application.LoadLevel(gameScene);
    }

    public void ShowCredits()
    {
        Application.LoadLevel(creditsScene);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
