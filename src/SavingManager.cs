/*
 * Saves and restores progress in one file under the persistent data path. Save gathers the active
 * scene name, global and local AC variables, inventory items and the device identifier into
 * SavingData and writes its binary serialization as text. Load reads it back, applies global
 * variables at once, then hands local variables and inventory to a LevelLoadWaiter that survives
 * the scene change and applies them once the saved scene is active.
 */
using System.IO;
using System;
using System.Collections.Generic;
using AC;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SavingManager
{
    /// <summary>
    /// Sits on a temporary object kept through scene loads, holding the saved scene's local data
    /// until that scene is active, then applies it and removes itself.
    /// </summary>
    private class LevelLoadWaiter : MonoBehaviour
    {
        public string                levelName;
        public List<GVar>            localVariables;
        public List<InvData>         inventory;

        private void Awake()
        {
            DontDestroyOnLoad( gameObject );
        }

        /// <summary>
        /// Loads of other scenes, such as AsyncLoading, are ignored; only the scene named levelName
        /// starts the apply.
        /// </summary>
        private void OnLevelWasLoaded( int levelIndex )
        {
            if ( SceneManager.GetActiveScene().name == levelName )
            {
                // Invoke finds LoadData by name, so renaming that method stops the data from being
                // applied.
                Invoke( "LoadData", 0.1f );
            }
        }

        private void LoadData()
        {
            // The saved list replaces the scene's local variables wholesale, in saved order.
            KickStarter.localVariables.localVars.Clear();
            KickStarter.localVariables.localVars.AddRange( localVariables );

            // Inventory is emptied and rebuilt item by item from the saved id and count.
            KickStarter.runtimeInventory.localItems.Clear();
            foreach ( var invData in inventory )
            {
                KickStarter.runtimeInventory.Add( invData.id, invData.count, false );
            }

            Destroy( gameObject );
        }
    }

    [Serializable]
    public struct InvData
    {
        public int id;
        public int count;
    }

    [Serializable]
    public struct SavingData
    {
        public string            levelId;
        public List< GVar >      varsData;
        public List< GVar >      localVarsData;
        public List< InvData >   inventory;
        public string            pcuid;
    }

    private const string FILE_NAME = "tue1.save";

    public static bool HaveSaves
    {
        get
        {
            return File.Exists( GetPath() + FILE_NAME );
        }
    }

    public static void RemoveSaves()
    {
        if ( HaveSaves )
            File.Delete( GetPath() + FILE_NAME );
    }

    private static string GetPath()
    {
        return Application.persistentDataPath + "/";    
    }

    public static void Load()
    {
        // File.ReadAllText throws when the file is absent, so callers check HaveSaves first.
        string dataText = File.ReadAllText( GetPath() + FILE_NAME );
        Debug.Log(SystemInfo.deviceUniqueIdentifier);
        dataText = Decrypt( dataText );
        var data = Serializer.DeserializeObjectBinary<SavingData>( dataText );
        // Each saved global variable is found by id in the variables manager, and its int, float
        // and string values are set.
        foreach ( var variable in data.varsData )
        {
            KickStarter.variablesManager.GetVariable( variable.id ).SetValue( variable.val );
            KickStarter.variablesManager.GetVariable( variable.id ).SetFloatValue( variable.floatVal );
            KickStarter.variablesManager.GetVariable( variable.id ).SetStringValue( variable.textVal );
        }
        GameObject go = new GameObject( "SceneWaiter" );
        LevelLoadWaiter levelLoadWaiter = go.AddComponent< LevelLoadWaiter >();
        levelLoadWaiter.levelName = data.levelId;
        levelLoadWaiter.localVariables = data.localVarsData;
        levelLoadWaiter.inventory = data.inventory;
        KickStarter.stateHandler.SetACState( true );
        // The target scene goes to AsyncLoader while the change itself opens the AsyncLoading
        // scene, so the waiter sees two loads and acts on the second.
        AsyncLoader.loadingSceneName = data.levelId;
        var loadInstructions = new SceneInfo { name = "AsyncLoading" };
        KickStarter.sceneChanger.ChangeScene( loadInstructions, false );
    }

    public static void Save()
    {
        // File.WriteAllText replaces any earlier save in the same file.
        var data = CollectSavingData();
        string dataText = Serializer.SerializeObjectBinary( data );
        File.WriteAllText( GetPath() + FILE_NAME, dataText );
    }

    private static string Encrypt( string dataText )
    {
        return dataText;
    }

    private static string Decrypt( string dataText )
    {
        return dataText;
    }

    private static SavingData CollectSavingData()
    {
        var result = new SavingData
                           {
                               levelId         = SceneManager.GetActiveScene().name,
                               varsData        = new List< GVar >( 1 ),
                               localVarsData   = new List< GVar >( 1 ),
                               inventory       = new List< InvData >( 1 ),
                               pcuid           = SystemInfo.deviceUniqueIdentifier,
                           };

        foreach ( var variable in KickStarter.localVariables.localVars )
        {
            result.localVarsData.Add( variable );
        }

        foreach ( var variable in KickStarter.variablesManager.vars )
        {
            result.varsData.Add( variable );
        }

        // Only id and count are kept for each inventory item.
        foreach ( var item in KickStarter.runtimeInventory.localItems )
        {
            result.inventory.Add( new InvData() { count = item.count, id = item.id } );
        }

        return result;
    }
}
