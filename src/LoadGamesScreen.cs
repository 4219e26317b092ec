/*
 * Rebuilds the save-game list each time the screen is enabled. Old rows are destroyed, one
 * LoadingItem is created for each save the save system found, and each row's Button goes into the
 * ScreenController's navigation map. Update turns an "Apply" press into a Submit on applyButton,
 * and Load loads the save whose ID is held in the static loadGameID.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using UnityEngine.UI;

public class LoadGamesScreen : MonoBehaviour {

	public ScreenController controller;
	public Transform loadingGamesList;
	public LoadingItem loadingItem;
	public RawImage preview;
	public UnityEngine.UI.Button applyButton;

	private LoadingItem last;

	public static int loadGameID;

	private void OnEnable()
	{
		foreach (Transform child in loadingGamesList)
		{
			Destroy(child.gameObject);
		}
		last = null;
		List<SaveFile> files = KickStarter.saveSystem.foundSaveFiles;
		List<ScreenController.SelectableMapItem> resulteList = new List<ScreenController.SelectableMapItem>();

		foreach (var item in files)
		{
			LoadingItem l = Instantiate(loadingItem);
			l.transform.SetParent(loadingGamesList, false);
			l.file = item;
			l.preview = preview;
			l.GetComponent<Text>().text = item.label;
			last = l;

			ScreenController.SelectableMapItem selectable = new ScreenController.SelectableMapItem();
			selectable.element = l.GetComponent<UnityEngine.UI.Button>();
			selectable.name = item.label;
			// Chains the rows for navigation: each new row's downNext is the row before it, and
			// that row's upNext is the new row. With saves A then B, down from B reaches A and up
			// from A reaches B.
			if (resulteList.Count > 0)
			{
				selectable.downNext = resulteList[resulteList.Count - 1].element;
				resulteList[resulteList.Count - 1].upNext = selectable.element;
			}

			resulteList.Add(selectable);
			
		}

		controller.map = resulteList.ToArray();

		// The last save in the list becomes the default selection. If there are no saves, nothing
		// is, since the old rows are being destroyed.
		controller.currentItem = controller.defaultItem = last ? last.GetComponent<UnityEngine.UI.Button>() : null;
	}

	void Update()
	{
		if (Input.GetButtonDown("Apply") && applyButton)
		{
			// OnSubmit needs event data tied to the scene's EventSystem, so applyButton fires as
			// if it were submitted through UI navigation.
			UnityEngine.EventSystems.BaseEventData eventData = new UnityEngine.EventSystems.BaseEventData(GameObject.FindObjectOfType<UnityEngine.EventSystems.EventSystem>());
			applyButton.OnSubmit(eventData);
		}
	}

	public void Load()
	{
		KickStarter.saveSystem.LoadSaveGame(loadGameID);
	}
}
