// Stand-in for Adventure Creator's SceneChanger and SceneInfo, on the engine's SceneManager.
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
            SceneManager.LoadScene(nextSceneInfo.name);
        }

        public void ChangeSceneAsync(SceneInfo nextSceneInfo, bool saveRoomData)
        {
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
