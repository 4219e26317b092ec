// Stand-in for Adventure Creator's SceneChanger and SceneInfo, on the engine's SceneManager; a scene change starts the next scene with AC's time scale back at 1.
using UnityEngine.SceneManagement;

namespace AC
{
    public class SceneInfo
    {
        public string name = string.Empty;
    }

    public class SceneChanger
    {
        public void ChangeScene(SceneInfo nextSceneInfo, bool saveRoomData)
        {
            KickStarter.playerInput.SetTimeScale(1f);
            SceneManager.LoadScene(nextSceneInfo.name);
        }

        public void ChangeSceneAsync(SceneInfo nextSceneInfo, bool saveRoomData)
        {
            KickStarter.playerInput.SetTimeScale(1f);
            if (KickStarter.settingsManager.useAsyncLoading)
            {
                SceneManager.LoadSceneAsync(nextSceneInfo.name);
            }
            else
            {
                SceneManager.LoadScene(nextSceneInfo.name);
            }
        }
    }
}
