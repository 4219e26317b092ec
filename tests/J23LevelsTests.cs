/*
 * Checks that a boot object loads Level1 and that the level's rules remove the Player one step
 * after the load. The rules must also keep InventoryUI hidden even when it is reactivated.
 * Finally, F2 on the Restarter that survives the load must ask the application to quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J23LevelsTests : EngineTest
{
    [Fact]
    public void LevelLoadsWithoutPlayerOrInventoryAndF2Restarts()
    {
        GameObject inventory = null;
        Host.RegisterScene("Level1", () =>
        {
            new GameObject("Player");
            inventory = new GameObject("InventoryUI");
            new GameObject("Rules").AddComponent<PlayerRemover>().gameObject.AddComponent<InventoryHide>();
        });
        GameObject boot = new GameObject("Boot");
        boot.AddComponent<LoadLevel>().sceneName = "Level1";
        Restarter restarter = boot.AddComponent<Restarter>();
        restarter.fileName = "/bin/true";
        Host.Step();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Player"));
        Host.Step();
        Assert.Null(GameObject.Find("Player"));
        Assert.False(inventory.activeSelf);
        inventory.SetActive(true);
        Host.Step();
        Assert.False(inventory.activeSelf);

        // Unity's bool conversion is false for a destroyed object, so this expects the Restarter
        // to outlive the scene change.
        Assert.True(restarter);
        Host.SetKey(KeyCode.F2, true);
        Host.Step();
        Assert.True(Application.quitRequested);
        Assert.Empty(Host.Errors);
    }
}
