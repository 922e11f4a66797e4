/*
 * Plays the "Logo" animation at start and, once LogoToInGame is called, loads the "InGame" scene
 * asynchronously. Each frame it writes the scene's progress to shared GlobalValues fields, where
 * LoadingPercent is the even average of that progress and LoadingPercent2.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingPercent : MonoBehaviour
{
    public Animator Anime;
    public GameObject NumberObj;

    void Start()
    {
        Anime.Play("Logo");
        Mods.CreateInstance();
    }

    public void LogoToInGame()
    {
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        yield return null;

        AsyncOperation operation = SceneManager.LoadSceneAsync("InGame");

        operation.allowSceneActivation = false;

        while (!operation.isDone)
        {
            GlobalValues.GameValues.LoadingPercent1 = operation.progress;
            // For example, progress 0.9 with LoadingPercent2 at 0.4 gives 0.45 + 0.2 = 0.65.
            GlobalValues.GameValues.LoadingPercent = GlobalValues.GameValues.LoadingPercent1 * 0.5f + GlobalValues.GameValues.LoadingPercent2 * 0.5f;
            // Unity stops progress at 0.9 while activation is held, so this releases activation
            // and lets isDone become true.
            if (operation.progress >= 0.9f)
            {
                operation.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
