/*
 * Shows one mail's sender, theme and unread flag. Opening it marks the mail read, saves the whole
 * static mail list and asks the owning MailList to display it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MailView : MonoBehaviour
{
	public GameObject newFlag;
	public Text sender;
	public Text theme;

	private MailData data;
	public MailList list;

	public void OpenMail()
	{
		this.data.readed = true;
		MailList.Save();
		list.ShowMail(data);
	}

	public string GetMessage()
	{
		return data.message;
	}


	public void Setup(MailData data)
	{
		this.data = data;
		sender.text = data.sender;
		theme.text = data.theme;
		newFlag.SetActive(!data.readed);
	}
}
