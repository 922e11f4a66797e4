/*
 * Registers the inspector-assigned loading panel and scene loader in GameObjs during Awake, then
 * Start calls LogoToInGame on the panel's LoadingPercent.
 */
using UnityEngine;
using GlobalValues;


public class LogoInit : MonoBehaviour
{
    public GameObject AllSceneLoadingPanel;
    public GameObject SceneLoaderObj;


    private void Awake()
    {
        GameObjs.AllSceneLoadingPanel = AllSceneLoadingPanel;
        GameObjs.SceneLoaderObj = SceneLoaderObj;

    }
    // Start is called before the first frame update
    void Start()
    {
        GameObjs.AllSceneLoadingPanel.GetComponent<LoadingPercent>().LogoToInGame();
    }
}
