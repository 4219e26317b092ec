/*
 * Keeps a static list of mails, newest first, stored in PlayerPrefs as one string, and builds a
 * scrolling list of MailView entries from it. AddMail ignores a mail whose sender and theme
 * already exist; otherwise it inserts the mail at the front and saves. Enabling the object loads
 * the list and then rebuilds the view. Opening a mail shows its text, runs its cutscene if one was
 * found, and rebuilds the view.
 */
using System.Collections.Generic;
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.UI;

public class MailList : MonoBehaviour
{
	public RectTransform content;
	public int mailsCount = 5;
	public ErrorScreen mailViewScreen;
	public MailView mailView;
	public GameObject TrashButton;
	/// <summary>
	/// Separates whole mails; fields inside a mail are joined with '~', so neither character can
	/// appear inside a field without breaking Load.
	/// </summary>
	public const char MAIL_SEPARATOR = '↓';
	public const string MAIL_PREFS_KEY = "MAIL_SAVE_DATA";
	public static List<MailData> mails = new List<MailData>();
	public ScrollRect ScrollbarMail;
	public JoystickBack JoystickBack;

	public static void AddMail(MailData mailData)
	{
		if (!mails.Any(e=>e.sender==mailData.sender && e.theme==mailData.theme))
		{
			Debug.Log("new mail data");
			mails.Insert(0, mailData);
			Save();
		}
	}

	public static void Save()
	{
		// Example: two mails without cutscenes give "a~b~c~False~↓d~e~f~True~".
		string data = string.Empty;
		for (int i = 0; i < mails.Count; i++)
		{
			data += mails[i].ToString();
			if (i < mails.Count - 1)
			{
				data += MAIL_SEPARATOR;
			}
		}
		PlayerPrefs.SetString(MAIL_PREFS_KEY, data);
	}

	public static void Load()
	{
		var data = PlayerPrefs.GetString(MAIL_PREFS_KEY, string.Empty);
		// A missing or empty key leaves the list in memory unchanged instead of clearing it.
		if (string.IsNullOrEmpty(data))
		{
			return;
		}
		mails.Clear();
		var lst = data.Split(MAIL_SEPARATOR);
		foreach (var item in lst)
		{
			mails.Add(new MailData(item));
		}
	}

	public void GenerateView()
	{
		// GetComponentsInChildren also returns content itself, so it is filtered out before
		// destroying.
		var children = content.GetComponentsInChildren<RectTransform>().Where(e=>e != content);
		foreach (var child in children)
		{
			Destroy(child.gameObject);
		}
		// Only the first mailsCount mails get a view; with newest-first order these are the most
		// recent.
		for (int i = 0; i < Mathf.Min(mailsCount, mails.Count); i++)
		{
			var mv = Instantiate(mailView);
			mv.Setup(mails[i]);
			mv.list = this;
			mv.transform.SetParent(this.content, false);
			mv.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=>{ TrashButton.SetActive(false); });
		}
	}
	[ContextMenu("ResetMail")]
	private void ResetMails()
	{
		ResetMail();
	}
	/// <summary>
	/// Removes the saved copy and the list in memory.
	/// </summary>
	public static void ResetMail()
	{
		PlayerPrefs.DeleteKey(MAIL_PREFS_KEY);
		mails.Clear();
	}
	/// <summary>
	/// Same effect as ResetMail, as an instance method.
	/// </summary>
	public void ClearMails()
	{
		PlayerPrefs.DeleteKey(MAIL_PREFS_KEY);
		mails.Clear();
	}
	private void OnEnable()
	{
		Load();
		GenerateView();
	}

	public void ShowMail(MailData data)
	{
		mailViewScreen.ShowError(data.message);
		Debug.Log("Showing mail." + data.sender + " " + data.readCutscene);
		if (data.readCutscene != null)
		{
			Debug.Log("start cutscene");
			data.readCutscene.Interact();
		}
		GenerateView();
		// A value of 1 scrolls the list to the top.
		ScrollbarMail.verticalNormalizedPosition = 1f;
		this.JoystickBack.enabled = false;
	}
}

public class MailData:System.IComparable
{
	public string sender;
	public string theme;
	public string message;
	public bool readed;
	public ActionList readCutscene;

	/// <summary>
	/// Expects at least four '~'-separated fields, the fourth being "True" or "False" as ToString
	/// writes it. An optional fifth field names a cutscene object.
	/// </summary>
	public MailData(string rawData)
	{
		var dataParts = rawData.Split('~');
		if (dataParts.Length>0)
		{
			this.sender = dataParts[0];
			this.theme = dataParts[1];
			this.message = dataParts[2];
			this.readed = bool.Parse(dataParts[3]);
			if (dataParts.Length>4 && dataParts[4]!=string.Empty)
			{
				// The cutscene object is found by name in the loaded scene; a scene without it leaves
				// the mail with no cutscene.
				var cutsceneObject = GameObject.Find(dataParts[4]);
				if (cutsceneObject)
				{
					this.readCutscene = cutsceneObject.GetComponent<ActionList>();
				}
			}
		}
	}

	public override string ToString()
	{
		return string.Format("{0}~{1}~{2}~{3}~{4}", sender, theme, message, readed, readCutscene ? readCutscene.name : string.Empty);
	}

	/// <summary>
	/// Compares only sender and theme: it returns 0 on a match and 1 otherwise, so it reports
	/// equality, not an order.
	/// </summary>
	public int CompareTo(object obj)
	{
		var b = obj as MailData;

		if (b!=null)
		{
			if (b.sender == sender && b.theme == theme)
			{
				return 0;
			}else
			{
				return 1;
			}
		}
		else
		{
			return 1;
		}
	}
}
