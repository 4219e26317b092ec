using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Row-alignment password puzzle: every row shows one symbol at a time, and when all rows show the
/// same symbol it becomes the next password character. After passwordLength characters the puzzle
/// wins.
/// </summary>
public class TerminalHackPuzzle : BasePuzzle
{
	[Header ("Password Options")]
	public int passwordLength;
	public int charLineLength;
	public string charString;
	public string decryptedSymbol;

	[SerializeField][Header("Bug/Feature toggle")]
	private bool allowMulipleKeys;

	[SerializeField][Header ("Accept effect")]
	private Color highlightedUIColor = Color.green;
	[SerializeField]
	private int blinks;
	[SerializeField]
	private float blinkInterval; 
	/// <summary>
	/// Captured from element 0 in Awake, so every line text and decrypted text is assumed to start
	/// with the same color.
	/// </summary>
	private Color norlmalLinesTextColor;
	private Color normalDecryptedTextColor;

	[SerializeField][Header ("Switch settings")]
	private AnimationCurve slideAnimation;
	[SerializeField]
	private float verticalInputLockTime;

	[Header ("Audio")]
	[SerializeField]
	private AudioSource audioSource;
	[SerializeField]
	private AudioClip clip_horizontalInteract;
	[SerializeField]
	private AudioClip clip_verticalInteract;
	[SerializeField]
	private AudioClip clip_keyAccept;
	[SerializeField]
	private AudioClip clip_decryptedTextChanged;
	[SerializeField]
	private AudioClip clip_passwordAccept;
	[SerializeField]
	private AudioClip clip_dotConnect;

	[Header ("Elements")]
	public Text[] lineTexts;
	public Text[] decryptedTexts;
	public Button[] nextButtons;
	public Button[] previousButtons;
	public TerminalHackVisualLink[] connectionLinks;

	private char[] charArray;

	private CharLine<char>[] lines;
	private int currentKeyIndex;
	private int currentLineIndex;
	private int linesCount;

	private bool[] horizontalInput;
	private bool verticalInput;
	private bool ready;
	private bool isPlaying; // for reset protection

	void Awake ()
	{
		// Line count comes from lineTexts, so nextButtons, previousButtons and connectionLinks
		// must have at least as many entries.
		linesCount = lineTexts.Length;
		charArray = charString.ToCharArray ();
		verticalInput = true;
		ready = true;
		horizontalInput = new bool[linesCount];
		for (int i = 0; i < linesCount; i++)
		{
			nextButtons [i].onClick.AddListener (() => {
				OnNextButton ();
			});
			previousButtons [i].onClick.AddListener (() => {
				OnPreviousButton ();
			});
			// Для контроля курсора над текстом
			EventTrigger.Entry pointerEntry = new EventTrigger.Entry ();
			// Enter
			pointerEntry.eventID = EventTriggerType.PointerEnter;
			// Copied per iteration so each hover callback keeps its own row index instead of
			// sharing the loop variable.
			int lineIndex = i;
			pointerEntry.callback.AddListener ((BaseEventData eventData) => {
				SetCurrentLineIndex (lineIndex, false);
			});
			EventTrigger nextButtonTrigger = nextButtons [i].gameObject.AddComponent<EventTrigger> ();
			EventTrigger previousButtonTrigger = previousButtons [i].gameObject.AddComponent<EventTrigger> ();
			// The same entry is added to both buttons of a row, so hovering either arrow selects
			// that row without a click sound.
			nextButtonTrigger.triggers.Add (pointerEntry);
			previousButtonTrigger.triggers.Add (pointerEntry);

			horizontalInput [i] = true;
		}
		norlmalLinesTextColor = lineTexts [0].color;
		normalDecryptedTextColor = decryptedTexts [0].color;
		// Reset runs first so colors and positions are normal before Restart starts the first key.
		Reset ();
		Restart ();
	}

	public float minAxisValue = 0.4f;

	void Update ()
	{
		float sideLookAxis = Input.GetAxis ("Horizontal");
		float upDownLookAxis = Input.GetAxis ("Vertical");

		// Dead zone: with minAxisValue 0.4, an axis of 0.3 counts as no input.
		if (Mathf.Abs (sideLookAxis) < minAxisValue) {
			sideLookAxis = 0f;
		}
		if (Mathf.Abs (upDownLookAxis) < minAxisValue) {
			upDownLookAxis = 0f;
		}
		// Horizontal input is not time-locked here; OnNextButton ignores it while the row's scroll
		// coroutine runs.
		if (sideLookAxis > 0f) {
			OnNextButton ();
		}
		if (sideLookAxis < 0f) {
			OnPreviousButton ();
		}
		if (verticalInput)
		{
			if (upDownLookAxis > 0) { 
				UP ();
				// Each vertical step locks further vertical input for verticalInputLockTime, so a
				// held stick moves one row per lock period.
				StartCoroutine (BlockVerticalInput (verticalInputLockTime));
			}
			if (upDownLookAxis < 0) {
				Down ();
				StartCoroutine (BlockVerticalInput (verticalInputLockTime));
			}
		}
	}

	public void Reset ()
	{
		// Stops scroll, blink and lock coroutines, so every flag they would have restored is set
		// again below.
		StopAllCoroutines ();
		verticalInput = true;
		ready = true;
		for (int i = 0; i < linesCount; i++)
		{
			horizontalInput [i] = true;
			RectTransform textTransform = lineTexts [i].GetComponent<RectTransform> ();
			textTransform.anchoredPosition = new Vector2 (0, textTransform.anchoredPosition.y);
			lineTexts [i].color = norlmalLinesTextColor;
		}
		for (int i = 0; i < passwordLength; i++)
		{
			decryptedTexts [i].text = decryptedSymbol;
			decryptedTexts [i].color = normalDecryptedTextColor;
		}
		isPlaying = false;
	}

	public override void StartPuzzle ()
	{
		// Guards against building a second set of rows while a round is running; Reset or
		// AcceptPassword clear the flag.
		if (isPlaying) {
			return;
		}
		isPlaying = true;
		base.StartPuzzle ();
		// Начинаем с самого верхней линий (первая строка в наборе строк)
		gameObject.SetActive (true);
		// The lines array is rebuilt at every start, so any CharLine from a previous round is
		// dropped.
		lines = new CharLine<char>[linesCount];
		SetCurrentLineIndex (0, true);
		// Создаем искомые ключи (большая основная строка)
		currentKeyIndex = -1;
		GoToNextKey ();
	}

	public override void Restart ()
	{
		base.Restart ();
		// Reset is needed before StartPuzzle, because StartPuzzle returns early while isPlaying is
		// true.
		if (isPlaying) {
			Reset ();
		}
		StartPuzzle ();
	}

	public override void Exit ()
	{
		base.Exit ();
		if (isPlaying) {
			Reset ();
		}
		gameObject.SetActive (false);
	}
		
	#region Interact methods
	public override void Win ()
	{
		base.Win ();
		StartCoroutine (AcceptPassword ());
	}

	#region UI events

	private void OnNextButton ()
	{
		if (!horizontalInput [currentLineIndex] || !ready || !isPlaying) {
			return;
		}
		PlayClip (clip_horizontalInteract);
		StartCoroutine (ScrollTextRight (currentLineIndex));
	}

	/// <summary>
	/// Метод проигрывает волшебную анимацию первода строки в сторону (предварительно отключив кнопки на строке). После завершения анимации производятся проверки символов
	/// </summary>
	private void OnPreviousButton ()
	{
		if (!horizontalInput [currentLineIndex] || !ready || !isPlaying) { 
			return;
		}
		PlayClip (clip_horizontalInteract);
		StartCoroutine (ScrollTextLeft (currentLineIndex));
	}
	#endregion

	/// <summary>
	/// Задаётся вверх по строкам
	/// </summary>
	public void UP ()
	{
		SetCurrentLineIndex (currentLineIndex - 1);
	}

	/// <summary>
	/// Задаётся вниз по строкам
	/// </summary>
	public void Down ()
	{
		SetCurrentLineIndex (currentLineIndex + 1);
	}

	/// <summary>
	/// Устанавливает текущую активную строку
	/// </summary>
	/// <param name="newIndex">New index.</param>
	public void SetCurrentLineIndex (int newIndex, bool silent = false)
	{
		if (!ready) {
			return;
		}
		if (!silent) {
			PlayClip (clip_verticalInteract);
		}
		// Out-of-range requests from UP or Down stop at the first or last row, e.g. index -1
		// becomes 0.
		currentLineIndex = Mathf.Clamp (newIndex, 0, linesCount - 1);
		foreach (Button button in nextButtons) {
			button.interactable = false;
		}
		foreach (Button button in previousButtons) {
			button.interactable = false;
		}
		nextButtons [currentLineIndex].interactable = true;
		previousButtons [currentLineIndex].interactable = true;
	}


	/// <summary>
	/// Проверяет все ли ключи собраны. При совпадении по горизонтали символов выдаёт подсветку.
	/// </summary>
	public void CheckAndProceed ()
	{
		// Кол-во совпадений линий
		int count = 0;
		bool anyConnectionToCreate = false;
		// Compares neighbours only; with N rows there are N-1 pairs, and link i shows the pair i
		// and i+1.
		for (int i = 0; i < linesCount - 1; i++)
		{
			if (lines [i].Current == lines [i + 1].Current)
			{
				count++;
				// The sound plays only for a pair that newly matched, not for one that was already
				// linked.
				if (!connectionLinks [i].IsConnectedBot) {
					anyConnectionToCreate = true;
				}
				connectionLinks [i].ConnectBot ();
				connectionLinks [i + 1].ConnectTop ();
			}
			else {
				connectionLinks [i].DisconnectBot ();
				connectionLinks [i + 1].DisconnectTop ();
			}
		}
		if (anyConnectionToCreate) {
			PlayClip (clip_dotConnect);
		}
		// All N-1 pairs matching means every row shows the same symbol. With a single row the
		// count is 0 and the key is accepted right away. While a key is being accepted, another
		// row's scroll that ends aligned accepts nothing more.
		if (count == lines.Length - 1 && ready)
		{
			StartCoroutine (AcceptKey (lines [0].Current)); 
		}
	}

	/// <summary>
	/// Переходим к след. ключу
	/// </summary>
	public void GoToNextKey ()
	{
		currentKeyIndex++;
		// Если все ключи найдены - завершаем
		if (currentKeyIndex == passwordLength)
		{
			Win ();
		}
		// Если еще не все ключи найдены
		else
		{
			// Искомый символ можно использовать по повторному разу
			char newKey = charArray [UnityEngine.Random.Range (0, charArray.Length)];
			// Хранилище символов, чтобы каждый раз не генерить
			List<char> keysPool = charArray.Where (c => c != newKey).ToList ();

			List<char>[] keys = new List<char>[linesCount];
			for (int i = 0; i < linesCount; i++) {
				// Each row gets charLineLength-1 random non-key symbols; the key is added below,
				// so every row has charLineLength symbols. This needs charLineLength-1 to be at
				// most the number of distinct non-key symbols.
				keys [i] = keysPool.OrderBy (c => Guid.NewGuid ()).Take (charLineLength - 1).ToList ();
			}


			// Unless several keys are allowed, a symbol found in every row is taken out of one row.
			if (!allowMulipleKeys) {
				for (int i = 0; i < charArray.Length; i++) {
					// хочу посчитать в каскольки строках есть текущая буква
					int count = 0;
					// Ищем во всех строках
					for (int j = 0; j < linesCount; j++) {
						// и если нашли, то повышаем счетчик
						if (keys [j].Contains (charArray [i])) {
							count++;
						}	
					}
					// и если все строки содержали в себе символ под циферкой [i]
					if (count == linesCount) {
						// Random.Range with int arguments excludes the upper bound, so the last
						// row is never chosen here.
						keys [UnityEngine.Random.Range (0, linesCount - 1)].Remove (charArray [i]);
					}
				}
			}

			for (int i = 0; i < linesCount; i++) {
				// The key is added last and CharLine shuffles again, so its position in each row
				// is random.
				keys [i].Add (newKey);
				lines [i] = new CharLine<char> (newKey, keys [i]);
				lineTexts [i].text = lines [i].Current.ToString ();
			}

			// A freshly shuffled set of rows may already line up, and this check catches that at
			// once.
			CheckAndProceed ();
		}
	}
	#endregion

	#region Scroll animations
	private IEnumerator ScrollTextRight (int lineIndex)
	{
		horizontalInput [lineIndex] = false;
		RectTransform textTransform = lineTexts [lineIndex].GetComponent<RectTransform> ();
		// The curve runs from its first to its last key time. The text slides out during the first
		// half and swaps its symbol at the midpoint.
		float curveMinTime = slideAnimation.keys [0].time;
		float curveMaxTime = slideAnimation.keys [slideAnimation.length - 1].time;
		float midTime = Mathf.Lerp (curveMinTime, curveMaxTime, 0.5f);
		bool midTimePass = false;
		float time = curveMinTime;
		while (time < curveMaxTime)
		{
			time += Time.deltaTime;
			if (time < midTime) {
				textTransform.anchoredPosition = new Vector2 (
					slideAnimation.Evaluate (time) * textTransform.rect.width, 
					textTransform.anchoredPosition.y
				);
			} else {
				if (!midTimePass) {
					midTimePass = true;
					char newLetter = lines [lineIndex].Next ();
					lineTexts [lineIndex].text = newLetter.ToString ();
				}
				textTransform.anchoredPosition = new Vector2 (
					-slideAnimation.Evaluate (time) * textTransform.rect.width, 
					textTransform.anchoredPosition.y
				);
			}
			yield return null;
		}
		// The row is unlocked only after the check, so no second scroll can start on it between
		// the last frame and the match test.
		CheckAndProceed ();
		horizontalInput [lineIndex] = true;
	}
	private IEnumerator ScrollTextLeft (int lineIndex)
	{
		horizontalInput [lineIndex] = false;
		RectTransform textTransform = lineTexts [lineIndex].GetComponent<RectTransform> ();
		float curveMinTime = slideAnimation.keys [0].time;
		float curveMaxTime = slideAnimation.keys [slideAnimation.length - 1].time;
		float midTime = Mathf.Lerp (curveMinTime, curveMaxTime, 0.5f);
		bool midTimePass = false;
		// Mirrors ScrollTextRight by running the curve backwards, so the text leaves and comes
		// back on the other side.
		float time = curveMaxTime;
		while (time > curveMinTime)
		{
			time -= Time.deltaTime;
			if (time > midTime) {
				textTransform.anchoredPosition = new Vector2 (
					-slideAnimation.Evaluate (time) * textTransform.rect.width, 
					textTransform.anchoredPosition.y
				);
			} else {
				if (!midTimePass) {
					midTimePass = true;
					char newLetter = lines [lineIndex].Previous ();
					lineTexts [lineIndex].text = newLetter.ToString ();
				}
				textTransform.anchoredPosition = new Vector2 (
					slideAnimation.Evaluate (time) * textTransform.rect.width, 
					textTransform.anchoredPosition.y
				);
			}
			yield return null;
		}
		CheckAndProceed ();
		horizontalInput [lineIndex] = true;
	}
	#endregion

	#region Effect coroutine

	/// <summary>
	/// Сигнализирует об успешном модерировании очередного ключа
	/// </summary>
	/// <param name="key">Key.</param>
	private IEnumerator AcceptKey (char key)
	{
		PlayClip (clip_keyAccept);
		// Флажочком сигнализируем о том, что сдетектили последний элемент заданной цепочки
		ready = false;
		// Яркие мигания
		int i = blinks * 2 + 1;
		bool colorChanged = false;
		while (i > 0)
		{
			ChangeLinesTextColor (colorChanged ? highlightedUIColor : norlmalLinesTextColor);
			colorChanged = !colorChanged;
			i--;
			yield return new WaitForSeconds (blinkInterval);
		}
		// Must run before GoToNextKey, which advances currentKeyIndex.
		decryptedTexts [currentKeyIndex].text = key.ToString ();

		ready = true;
		GoToNextKey ();
	}

	private IEnumerator AcceptPassword ()
	{
		PlayClip (clip_passwordAccept);
		// Флажочком сигнализируем о том, что сдетектили последний элемент заданной цепочки
		ready = false;
		// Отключаем все двигательные кнопки
		for (int j = 0; j < linesCount; j++)
		{
			nextButtons [j].interactable = false;
			previousButtons [j].interactable = false;
		}
		// Гениальное мигание
		int i = blinks * 2 + 1;
		bool colorChanged = false;
		while (i > 0)
		{
			ChangeDecryptedTextColor (colorChanged ? highlightedUIColor : normalDecryptedTextColor);
			colorChanged = !colorChanged;
			i--;
			yield return new WaitForSeconds (blinkInterval);
		}

		ready = true;
		// Clearing isPlaying lets a later StartPuzzle begin a new round without Restart.
		isPlaying = false;
	}

	/// <summary>
	/// Входим в цикл, который пресекает вертикальные входы
	/// на самом деле тут просто нужно было подождать 
	/// </summary>
	/// <returns>The block vertical input.</returns>
	/// <param name="time">Time.</param>
	private IEnumerator BlockVerticalInput (float time)
	{
		verticalInput = false;
		yield return new WaitForSeconds (time);
		verticalInput = true;
	}
	#endregion

	#region Some Utilities
	/// <summary>
	/// Проигрываем указанное воспроизведение
	/// </summary>
	/// <param name="clip">Clip.</param>
	private void PlayClip (AudioClip clip)
	{
		// One shared source, so a new clip cuts off the clip that is playing.
		audioSource.Stop ();
		audioSource.clip = clip;
		audioSource.Play ();
	}

	/// <summary>
	/// Создаём эффект загорания полей (эффект перебор линий в строке)
	/// </summary>
	/// <param name="color">Color.</param>
	private void ChangeLinesTextColor (Color color)
	{
		foreach (Text text in lineTexts)
		{
			text.color = color;
		}
	}

	// Создаём эффект загорания полей (эффект перебор линий в строке)
	private void ChangeDecryptedTextColor (Color color)
	{
		foreach (Text text in decryptedTexts) {
			text.color = color;
		}
	}
	#endregion

	/// <summary>
	/// Класс описывает линию символов,
	/// в итоге будем отображать только Current, который является 
	/// той буквой, которую показываем на глаза
	/// </summary>
	private class CharLine<T> where T : struct, IEquatable<T>
	{
		private T key;
		private List<T> symbols;
		private int index;

		public CharLine (T keySymbol, List<T> symbolsArray)
		{
			this.key = keySymbol;
			// Shuffled copy, so the caller's list order does not decide where the key appears.
			symbols = symbolsArray.OrderBy (c => Guid.NewGuid ()).ToList ();
			index = 0;
		}

		public T Current {
			get { return symbols [index]; }
		}

		public bool Coincidence {
			get { return symbols [index].Equals (key); }
		}

		public T Next ()
		{
			if (++index > symbols.Count - 1) {
				index = 0;
			}
			return symbols [index];
		}

		public T Previous ()
		{
			if (--index < 0) {
				index = symbols.Count - 1;
			}
			return symbols [index];
		}
	}
}
