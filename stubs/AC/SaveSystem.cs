// Stand-in for Adventure Creator's SaveSystem, SaveFile and Serializer; saves go to files under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AC
{
    public static class Serializer
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Despite the name, this stub writes JSON, fields included, encoded as Base64 rather than
        /// Adventure Creator's binary form, so the two formats can't read each other's strings.
        /// </summary>
        public static string SerializeObjectBinary<T>(T dataObject)
        {
            return Convert.ToBase64String(JsonSerializer.SerializeToUtf8Bytes(dataObject, options));
        }

        public static T DeserializeObjectBinary<T>(string dataString)
        {
            return JsonSerializer.Deserialize<T>(Convert.FromBase64String(dataString), options);
        }
    }

    public class SaveFile
    {
        public int ID;
        public string label;
        public Texture2D screenShot;
    }

    public class SaveSystem
    {
        private class SaveData
        {
            public int id;
            public string label;
            public string scene;
            public int shotWidth;
            public int shotHeight;
            public List<GVar> globals = new List<GVar>();
            public List<GVar> locals = new List<GVar>();
            public List<int> itemIDs = new List<int>();
            public List<int> itemCounts = new List<int>();
        }

        private const string Prefix = "ac_save_";
        public List<SaveFile> foundSaveFiles = new List<SaveFile>();
        private SaveData pending;

        public SaveSystem()
        {
            if (!Directory.Exists(Application.persistentDataPath))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(Application.persistentDataPath, Prefix + "*.save"))
            {
                AddFound(Serializer.DeserializeObjectBinary<SaveData>(File.ReadAllText(file)));
            }
        }

        private static string PathOf(int id)
        {
            return Path.Combine(Application.persistentDataPath, Prefix + id + ".save");
        }

        private void AddFound(SaveData data)
        {
            foundSaveFiles.RemoveAll(f => f.ID == data.id);
            // This stub only makes a blank texture the size of the screen and captures no image,
            // while Adventure Creator can store a real screenshot.
            Texture2D shot = data.shotWidth > 0 && data.shotHeight > 0 ? new Texture2D(data.shotWidth, data.shotHeight) : null;
            foundSaveFiles.Add(new SaveFile { ID = data.id, label = data.label, screenShot = shot });
            foundSaveFiles.Sort((a, b) => a.ID.CompareTo(b.ID));
        }

        public void SaveNewSaveGame()
        {
            int id = 1;
            foreach (SaveFile file in foundSaveFiles)
            {
                id = Math.Max(id, file.ID + 1);
            }
            SaveSaveGame(id);
        }

        /// <summary>
        /// This stub stores just the global and local variables, the inventory ids and counts, and
        /// the active scene's name; Adventure Creator also records the player, the camera and the
        /// scene's objects.
        /// </summary>
        public void SaveSaveGame(int saveID)
        {
            SaveData data = new SaveData
            {
                id = saveID,
                label = (saveID == 0 ? "Autosave" : "Save " + saveID) + " " + DateTime.Now.ToString("yyyy-MM-dd HH:mm"),
                scene = SceneManager.GetActiveScene().name,
                shotWidth = Screen.width,
                shotHeight = Screen.height
            };
            foreach (GVar v in KickStarter.variablesManager.vars)
            {
                data.globals.Add(v.Copy());
            }
            foreach (GVar v in KickStarter.localVariables.localVars)
            {
                data.locals.Add(v.Copy());
            }
            foreach (InvItem item in KickStarter.runtimeInventory.localItems)
            {
                data.itemIDs.Add(item.id);
                data.itemCounts.Add(item.count);
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(PathOf(saveID), Serializer.SerializeObjectBinary(data));
            AddFound(data);
        }

        public void LoadSaveGame(int saveID)
        {
            if (!foundSaveFiles.Exists(f => f.ID == saveID) || !File.Exists(PathOf(saveID)))
            {
                Debug.LogWarning("Could not find save file with ID " + saveID);
                return;
            }
            SaveData data = Serializer.DeserializeObjectBinary<SaveData>(File.ReadAllText(PathOf(saveID)));
            foreach (GVar saved in data.globals)
            {
                GVar current = KickStarter.variablesManager.GetVariable(saved.id);
                if (current == null)
                {
                    KickStarter.variablesManager.vars.Add(saved);
                    continue;
                }
                current.label = saved.label;
                current.SetValue(saved.val);
                current.SetFloatValue(saved.floatVal);
                current.SetStringValue(saved.textVal);
            }
            pending = data;
            KickStarter.sceneChanger.ChangeScene(new SceneInfo { name = data.scene }, false);
        }

        internal void OnSceneLoaded()
        {
            if (pending == null || SceneManager.GetActiveScene().name != pending.scene)
            {
                return;
            }
            SaveData data = pending;
            pending = null;
            KickStarter.localVariables.localVars.Clear();
            KickStarter.localVariables.localVars.AddRange(data.locals);
            KickStarter.runtimeInventory.localItems.Clear();
            for (int i = 0; i < data.itemIDs.Count; i++)
            {
                KickStarter.runtimeInventory.Add(data.itemIDs[i], data.itemCounts[i], false);
            }
        }
    }
}
