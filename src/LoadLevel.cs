/*
 * On Start, unless loadOnStart is turned off, asks the AC scene changer to switch to the scene
 * named in sceneName.
 */
using UnityEngine;
using AC;

public class LoadLevel : MonoBehaviour
{
    public string sceneName;
    public bool loadOnStart = true;

    void Start()
    {
        if(loadOnStart)
        {
            Load();
        }
    }

    void Load()
    {
        KickStarter.sceneChanger.ChangeScene(new SceneInfo { name = sceneName }, false);
    }
}
