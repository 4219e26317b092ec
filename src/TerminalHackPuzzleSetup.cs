/*
 * Builds in the editor the UI that TerminalHackPuzzle drives, and writes the created objects into
 * the puzzle's public arrays. On each enable, OnEnable destroys the objects it made the previous
 * time and checks the references and both counts. It then makes, for each line, a masked text row,
 * a next button, a previous button and a connection indicator, and for each password symbol one
 * decrypted-text cell. The spawned objects are kept in a serialized array, so the next enable can
 * clear them before rebuilding.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Хелп для спавна игры в редакторе
/// </summary>
[ExecuteInEditMode]
public class TerminalHackPuzzleSetup : MonoBehaviour
{
	/// <summary>
	/// Every rebuild replaces this puzzle's nextButtons, previousButtons, lineTexts,
	/// connectionLinks and decryptedTexts arrays.
	/// </summary>
	[SerializeField][Header ("References")]
	private TerminalHackPuzzle terminalHack;
	/// <summary>
	/// The decrypted cells are given no position of their own, so this grid's layout places them.
	/// </summary>
	[SerializeField]
	private GridLayoutGroup decryptedTextGrid;
	/// <summary>
	/// Its sizeDelta height is divided by lines to get each row's height, and its full size becomes
	/// each row text's size.
	/// </summary>
	[SerializeField]
	private RectTransform interactableArea;
	/// <summary>
	/// These templates are cloned once per line, then renamed and reparented under
	/// interactableArea.
	/// </summary>
	[Header ("Prefabs")]
	[SerializeField]
	private GameObject nextButtonOrigin;
	[SerializeField]
	private GameObject previousButtonOrigin;
	[SerializeField]
	private GameObject connectionLinkOrigin;
	[Header ("Offsets")]
	[SerializeField]
	private Vector2 buttonOffset;
	[SerializeField]
	private Vector2 indicatorOffset;
	[SerializeField]
	private float textOffsetY;

	/// <summary>
	/// If either count is zero, OnEnable stops before building anything.
	/// </summary>
	[Header ("Hack settings")]
	[SerializeField]
	private int passwordLength;
	[SerializeField]
	private int lines;

	[Header ("Ineract Area settings")]
	[SerializeField]
	private Sprite maskSprite;
	[SerializeField]
	private Font interactFont;
	[SerializeField]
	private int interactFontSize;
	[SerializeField]
	private FontStyle interactFontStyle;
	[SerializeField]
	private TextAnchor interactTextAnchor;
	[SerializeField]
	private HorizontalWrapMode interactHorizontalOverflow;
	[SerializeField]
	private VerticalWrapMode interactVerticalOverflow;
	[SerializeField]
	private char interactSampleText;

	[Header ("Decrypted Text settings")]
	[SerializeField]
	private Font decryptFont;
	[SerializeField]
	private int decryptFontSize;
	[SerializeField]
	private FontStyle decryptFontStyle;
	[SerializeField]
	private TextAnchor decryptTextAnchor;
	[SerializeField]
	private HorizontalWrapMode decryptHorizontalOverflow;
	[SerializeField]
	private VerticalWrapMode decryptVerticalOverflow;
	[SerializeField]
	private char decryptSampleText;

	/// <summary>
	/// This holds everything the last rebuild spawned. It is serialized but hidden, so the list
	/// outlives reloads and can be destroyed on the next enable.
	/// </summary>
	[SerializeField, HideInInspector]
	private GameObject[] elements;

	private void Start ()
	{
		// OnEnable also runs when the game plays, and this is the only place that reports it.
		if (Application.isPlaying)
		{
			Debug.LogError ("Puzzle Setup: Отключи/удали этот скрипт, он полезен только для спавна в редакторе");
		}
	}

	private void OnEnable ()
	{
		// Clearing first keeps repeated enables from stacking duplicate rows. DestroyImmediate is
		// used because Destroy cannot be called outside play mode.
		if (elements != null && elements.Length > 0)
		{
			foreach (GameObject element in elements) {
				DestroyImmediate (element);
			}
		}

		bool valid = true;
		if (terminalHack == null) {
			valid = false;
		}
		if (decryptedTextGrid == null) {
			valid = false;
		}
		if (interactableArea == null) {
			valid = false;
		}
		if (nextButtonOrigin == null) {
			valid = false;
		}
		if (previousButtonOrigin == null) {
			valid = false;
		}
		if (connectionLinkOrigin == null) {
			valid = false;
		}
		// The puzzle calls ConnectBot, ConnectTop and the Disconnect methods on every indicator,
		// so the prefab must carry this component.
		if (connectionLinkOrigin != null && connectionLinkOrigin.GetComponent<TerminalHackVisualLink> () == null) {
			Debug.LogError ("Puzzle Setup: Connection Link prefab requires component \"TerminalHackVisualLink\"!");
			valid = false;
		}
		if (passwordLength == 0) {
			Debug.LogError ("Puzzle Setup: Password Length should be more than zero!");
			valid = false;
		}
		if (lines == 0) {
			Debug.LogError ("Puzzle Setup: Lines should be more than zero!");
			valid = false;
		}
		// By this point the previous objects are already destroyed, but the puzzle's arrays are
		// left as they were.
		if (!valid) {
			Debug.LogError ("Puzzle Setup: invalid parameters, fix before activation");
			enabled = false;
			return;
		}
		List<GameObject> spawned = new List<GameObject> ();

		// The puzzle's Awake takes its row count from lineTexts.Length and indexes the other
		// per-row arrays with the same index. It reads decryptedTexts by its own passwordLength
		// field, which this method does not set.
		terminalHack.nextButtons = new Button[lines];
		terminalHack.previousButtons = new Button[lines];
		terminalHack.lineTexts = new Text[lines];
		terminalHack.connectionLinks = new TerminalHackVisualLink[lines];
		terminalHack.decryptedTexts = new Text[passwordLength];
		for (int i = 0; i < lines; i++)
		{
			GameObject maskObject = new GameObject ();
			maskObject.name = string.Format ("masked line {0}", i);
			maskObject.transform.parent = interactableArea;
			maskObject.transform.localScale = Vector3.one;
			maskObject.transform.localPosition = Vector3.zero;
			maskObject.transform.localRotation = Quaternion.Euler (Vector3.zero);
			Image maskImage = maskObject.AddComponent<Image> ();
			maskImage.sprite = maskSprite;
			Mask maskComponent = maskObject.AddComponent<Mask> ();
			maskComponent.showMaskGraphic = false;
			RectTransform maskRectTransform = maskObject.GetComponent<RectTransform> ();
			maskRectTransform.anchorMin = new Vector2 (0.5f, 1);
			maskRectTransform.anchorMax = new Vector2 (0.5f, 1);
			maskRectTransform.sizeDelta = new Vector2 (interactableArea.sizeDelta.x, interactableArea.sizeDelta.y / lines);
			// Each mask is centred in its own band. For example, a 400x300 area with 3 lines gives
			// 400x100 masks at y -50, -150 and -250, measured from the area's top edge.
			maskRectTransform.anchoredPosition = new Vector2 (0, -(i * maskRectTransform.sizeDelta.y) - (maskRectTransform.sizeDelta.y / 2));

			GameObject textObject = new GameObject ();
			textObject.name = string.Format ("text line {0}", i);
			textObject.transform.parent = maskObject.transform;
			textObject.transform.localScale = Vector3.one;
			textObject.transform.localPosition = Vector3.zero;
			textObject.transform.localRotation = Quaternion.Euler (Vector3.zero);
			Text interactText = textObject.AddComponent<Text> ();
			interactText.text = interactSampleText.ToString ();
			interactText.font = interactFont;
			interactText.fontSize = interactFontSize;
			interactText.fontStyle = interactFontStyle;
			interactText.alignment = interactTextAnchor;
			interactText.verticalOverflow = interactVerticalOverflow;
			interactText.horizontalOverflow = interactHorizontalOverflow;
			RectTransform textRectTransform = interactText.GetComponent<RectTransform> ();
			textRectTransform.anchorMin = new Vector2 (0.5f, 1);
			textRectTransform.anchorMax = new Vector2 (0.5f, 1);
			textRectTransform.sizeDelta = interactableArea.sizeDelta;
			// The text is anchored to its mask's top, which lies i row heights down, so the two i
			// terms cancel. With the example above and textOffsetY 0, the values -150, -50 and 50
			// put every row's text centre at the area's middle, and each mask shows only its own
			// band.
			textRectTransform.anchoredPosition = new Vector2 (
				0,
				textOffsetY + (i * maskRectTransform.sizeDelta.y) - (interactableArea.sizeDelta.y / 2)
			);


			GameObject nextButtonObject = Instantiate (nextButtonOrigin);
			nextButtonObject.name = string.Format ("next button {0}", i);
			nextButtonObject.transform.SetParent (interactableArea);
			nextButtonObject.transform.localScale = Vector3.one;
			nextButtonObject.transform.localPosition = Vector3.zero;
			nextButtonObject.transform.localRotation = Quaternion.Euler (Vector3.zero);
			// With buttonOffset (150, 0), row 0's next button sits at (150, -50) and its previous
			// button at (-150, -50).
			nextButtonObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (
				buttonOffset.x,
				maskRectTransform.anchoredPosition.y + buttonOffset.y
			);

			GameObject previousButtonObject = Instantiate (previousButtonOrigin);
			previousButtonObject.name = string.Format ("previous button {0}", i);
			previousButtonObject.transform.SetParent (interactableArea);
			previousButtonObject.transform.localScale = Vector3.one;
			previousButtonObject.transform.localPosition = Vector3.zero;
			previousButtonObject.transform.localRotation = Quaternion.Euler (Vector3.zero);
			previousButtonObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (
				-buttonOffset.x, 
				maskRectTransform.anchoredPosition.y + buttonOffset.y
			);

			GameObject indicatorObject = Instantiate (connectionLinkOrigin);
			indicatorObject.name = string.Format ("indicator {0}", i);
			indicatorObject.transform.SetParent (interactableArea);
			indicatorObject.transform.localScale = Vector3.one;
			indicatorObject.transform.localPosition = Vector3.zero;
			indicatorObject.transform.localRotation = Quaternion.Euler (Vector3.zero);
			// The puzzle links indicator i's bottom edge to indicator i+1's top edge, so one
			// indicator per row covers every adjacent pair.
			indicatorObject.GetComponent<RectTransform> ().anchoredPosition = maskRectTransform.anchoredPosition + indicatorOffset;

			// Script setup
			terminalHack.nextButtons [i] = nextButtonObject.GetComponent<Button> ();
			terminalHack.previousButtons [i] = previousButtonObject.GetComponent<Button> ();
			terminalHack.lineTexts [i] = textObject.GetComponent<Text> ();
			terminalHack.connectionLinks [i] = indicatorObject.GetComponent<TerminalHackVisualLink> ();

			spawned.Add (maskObject);
			spawned.Add (textObject);
			spawned.Add (nextButtonObject);
			spawned.Add (previousButtonObject);
			spawned.Add (indicatorObject);

		}
		// The cells are added in order, so cell i is where the puzzle writes the i-th accepted
		// key.
		for (int i = 0; i < passwordLength; i++)
		{
			GameObject textObject = new GameObject ();
			textObject.name = string.Format ("decrypted text cell {0}", i);
			textObject.transform.SetParent (decryptedTextGrid.transform);
			textObject.transform.localScale = Vector3.one;
			textObject.transform.localPosition = Vector3.zero;
			textObject.transform.localRotation = Quaternion.Euler (Vector3.zero);
			Text interactText = textObject.AddComponent<Text> ();
			interactText.text = decryptSampleText.ToString ();
			interactText.font = decryptFont;
			interactText.fontSize = decryptFontSize;
			interactText.fontStyle = decryptFontStyle;
			interactText.alignment = decryptTextAnchor;
			interactText.verticalOverflow = decryptVerticalOverflow;
			interactText.horizontalOverflow = decryptHorizontalOverflow;

			terminalHack.decryptedTexts [i] = interactText;
			spawned.Add (textObject);
		}
		elements = spawned.ToArray ();
	}

	void Update ()
	{

	}
}
