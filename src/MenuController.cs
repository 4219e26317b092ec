/*
 * Switches between named menu screens, showing one at a time and remembering the screens left
 * behind so Back can return through them in reverse order. Awake copies each screen's prefab under
 * this object and indexes the entries by name. ShowItem hides the current screen, runs its hide
 * action list and pushes its name, then shows the requested screen and runs its show list.
 * OnDisable clears the stack and hides every screen, so the next OnEnable starts again from the
 * default screen.
 */
using System.Collections.Generic;
using UnityEngine;
using AC;

public class MenuController : MonoBehaviour
{
    /// <summary>
    /// Describes one screen: a prefab and optional action lists run when it is shown or hidden.
    /// </summary>
    [System.Serializable]
    public class MenuItem
    {
        public string ItemName;
        public GameObject Item;
        public ActionList ShowCutscene;
        public ActionList HideCutscene;
    }
    public string defaultItem;
    public MenuItem[] items;
    /// <summary>
    /// Indexed by ItemName; with duplicate names the later entry replaces the earlier one.
    /// </summary>
    private Dictionary<string, MenuItem> spawnedItems = new Dictionary<string, MenuItem>();
    /// <summary>
    /// Names of screens ShowItem has left; Back pops them and does not push, so returning never
    /// grows the stack.
    /// </summary>
    Stack<string> screensStack = new Stack<string>();
    string currentScreen = string.Empty;
	
    private void Awake()
    {
        foreach (var item in items)
        {
            if (item.Item)
            {
                var go = GameObject.Instantiate(item.Item);
                go.transform.SetParent(transform, false);
                // The reference now points at the copy, so later SetActive calls act on the
                // spawned screen, not the prefab.
                item.Item = go;
            }
            // Entries without a prefab are still registered, so their action lists can run when
            // the screen is shown.
            spawnedItems[item.ItemName] = item;
        }
    }

    private void OnEnable()
    {
        ShowItem(defaultItem);
    }

    private void OnDisable()
    {
        screensStack.Clear();
        foreach (var item in items)
        {
            if (item.Item)
            {
                item.Item.SetActive(false);
            }
        }
        currentScreen = string.Empty;
    }

    public GameObject GetItem(string itemName)
    {
        MenuItem item;
        if (spawnedItems.TryGetValue(itemName, out item))
        {
            return item.Item;
        }
        // Unknown names return null, which SetItemState reports as an error.
        return null;
    }

    public void ActivateItem(string itemName)
    {
        SetItemState(itemName, true);
    }

    public void DeactivateItem(string itemName)
    {
        SetItemState(itemName, false);
    }

    private void SetItemState(string itemName, bool state)
    {
        var item = GetItem(itemName);
        if (item)
        {
            item.SetActive(state);
        }
        else
        {
            Debug.LogError("No menu item: " + itemName);
        }
    }

    public void ShowItem(string itemName)
    {
        // Ignores a request for the screen already shown, so it is not pushed as its own way back.
        if (currentScreen == itemName)
            return;
        Debug.Log("Show  " + itemName);

        MenuItem item;
        // On the first show currentScreen is empty, so no entry is found and nothing is hidden or
        // pushed.
        if (spawnedItems.TryGetValue(currentScreen, out item))
        {
            if (item.Item)
            {
                item.Item.SetActive(false);

            }
            if (item.HideCutscene)
            {
                item.HideCutscene.Interact();
            }
            screensStack.Push(item.ItemName);
        }
        currentScreen = itemName;
        if (spawnedItems.TryGetValue(currentScreen, out item))
        {
            if (item.Item)
            {
                item.Item.SetActive(true);
            }
            if (item.ShowCutscene)
            {
                item.ShowCutscene.Interact();
            }
        }
        else
        {
            Debug.LogError("No item found: " + currentScreen);
        }
    }

    public void Back()
    {
        // With an empty stack nothing changes and the current screen stays shown.
        if (screensStack.Count > 0)
        {
            MenuItem item;
            if (spawnedItems.TryGetValue(currentScreen, out item))
            {
                if (item.Item)
                {
                    item.Item.SetActive(false);
                }
                if (item.HideCutscene)
                {
                    item.HideCutscene.Interact();
                }
            }
            currentScreen = screensStack.Pop();
            Debug.Log("back to " + currentScreen);
            if (spawnedItems.TryGetValue(currentScreen, out item))
            {
                if (item.Item)
                {
                    item.Item.SetActive(true);
                }
                if (item.ShowCutscene)
                {
                    item.ShowCutscene.Interact();
                }
            }
            else
            {
                Debug.LogError("No item found: " + currentScreen);
            }
        }
    }
}
