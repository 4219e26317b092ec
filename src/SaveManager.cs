/*
 * Wraps the AC save system with a single fixed slot, 0; loading is offered once at least one save
 * file has been found.
 */
using UnityEngine;
using AC;

public class SaveManager
{
    private static readonly int SAVE_SLOT = 0;

    public static void Save()
    {
        KickStarter.saveSystem.SaveSaveGame(SAVE_SLOT);
    }

    public static void Load()
    {
        KickStarter.saveSystem.LoadSaveGame(SAVE_SLOT);
    }

    public static bool LoadingAvailable()
    {
        return KickStarter.saveSystem.foundSaveFiles.Count > 0;
    }
}
