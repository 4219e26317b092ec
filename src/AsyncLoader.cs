/*
 * Two seconds after start, switches the AC scene changer to asynchronous loading and loads the
 * scene named in the static loadingSceneName.
 */
using UnityEngine;

public class AsyncLoader : MonoBehaviour {

    public static string loadingSceneName = "Level_1";

    const float LOAD_TO_APPLY = 0.9f;

	void Start () {
        Invoke("DoLoad", 2);
	}

    void OnDestroy() {
        
    }


    void DoLoad() {
        var scInfo = new AC.SceneInfo();
        scInfo.name = loadingSceneName;

        AC.KickStarter.settingsManager.useAsyncLoading = true;

        AC.KickStarter.sceneChanger.ChangeSceneAsync(scInfo, false);

    }
}
