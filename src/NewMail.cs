/*
 * Adds a mail to MailList, first clearing the existing mails when clearMails is set. The sender,
 * theme, text and readed fields are packed into one '~'-separated string, and readCutscene is
 * attached to the new MailData.
 */
using System;
using UnityEngine;

[Serializable]
public class NewMail : AC.Action
{
    public bool clearMails;
    public bool readed;
    public AC.ActionList readCutscene;
    public string sender = "Sender";
    public string theme = "Theme";
    public string text = "text";
    public NewMail()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Add New Mail";
        description = "Adds new mail";
    }

    public override float Run()
    {
        if(clearMails)
        {
            MailList.ResetMail();
        }
        MailList.AddMail(new MailData(string.Format("{0}~{1}~{2}~{3}", sender, theme, text, readed)) { readCutscene = readCutscene });
        return 0.0f;
    }
}
