/*
 * Covers the mail list. NewMail actions store mails in a static list, and a MailList built from a
 * row prefab shows at most mailsCount of them. Opening a row shows its text on a separate screen
 * and marks it read. The stored list is reloaded with MailList.Load, and a NewMail with clearMails
 * leaves only itself.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J24MailTests : EngineTest
{
    MailList list;
    Text door;

    public J24MailTests()
    {
        // MailList.mails is static and xUnit builds a new instance for each test, so clearing it
        // here keeps mail from one test out of the next.
        MailList.mails.Clear();
    }

    void Scene()
    {
        GameObject row = Host.Prefab("Row");
        row.AddComponent<Image>();
        row.AddComponent<UnityEngine.UI.Button>();
        MailView view = row.AddComponent<MailView>();
        view.newFlag = new GameObject("New");
        view.sender = new GameObject("Sender").AddComponent<Text>();
        view.theme = new GameObject("Theme").AddComponent<Text>();
        foreach (Component c in new Component[] { view.newFlag.transform, view.sender, view.theme })
            c.transform.SetParent(row.transform);
        GameObject box = new GameObject("Mailbox");
        box.SetActive(false);
        list = box.AddComponent<MailList>();
        list.mailView = view;
        // Four NewMail actions are queued below, but only two rows are expected, with the most
        // recent first.
        list.mailsCount = 2;
        list.content = new GameObject("Content").AddComponent<Image>().rectTransform;
        list.TrashButton = new GameObject("Trash");
        list.ScrollbarMail = box.AddComponent<ScrollRect>();
        list.JoystickBack = box.AddComponent<JoystickBack>();
        GameObject screen = new GameObject("MailScreen");
        screen.SetActive(false);
        list.mailViewScreen = screen.AddComponent<ErrorScreen>();
        list.mailViewScreen.lblMessage = new GameObject("Message").AddComponent<Text>();
        door = new GameObject("Door").AddComponent<Text>();
        Cutscene read = new GameObject("ReadCut").AddComponent<Cutscene>();
        read.actions.Add(new SetUIText { text = door, value = "read" });
        Cutscene mail = new GameObject("Mails").AddComponent<Cutscene>();
        mail.actions.Add(new NewMail { sender = "A", theme = "1", text = "a" });
        mail.actions.Add(new NewMail { sender = "B", theme = "2", text = "b<br>c", readCutscene = read });
        // This repeats the first mail's sender and theme; after reloading, three stored mails are
        // expected, not four.
        mail.actions.Add(new NewMail { sender = "A", theme = "1", text = "again" });
        mail.actions.Add(new NewMail { sender = "C", theme = "3", text = "c" });
        mail.Interact();
        Host.Step();
    }

    MailView Row(int i)
    {
        return list.content.GetChild(i).GetComponent<MailView>();
    }

    [Fact]
    public void MailIsKeptListedAndOpened()
    {
        Scene();
        // The in-memory list is cleared before activation, so the two rows shown next are expected
        // to come from stored mail.
        MailList.mails.Clear();
        list.gameObject.SetActive(true);
        Assert.Equal(2, list.content.childCount);
        Assert.Equal("C", Row(0).sender.text);
        Assert.Equal("B", Row(1).sender.text);
        Assert.True(Row(1).newFlag.activeSelf);
        // The scroll is moved to the bottom so that the expected reset to 1 after opening a mail
        // is visible.
        list.ScrollbarMail.verticalNormalizedPosition = 0f;
        MailView b = Row(1);
        b.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(b.OpenMail);
        b.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Host.Step();
        Assert.True(list.mailViewScreen.gameObject.activeSelf);
        // The <br> marker in the mail text is expected to appear as a newline on the screen.
        Assert.Equal("b\nc", list.mailViewScreen.lblMessage.text);
        Assert.Equal("read", door.text);
        Assert.False(list.TrashButton.activeSelf);
        Assert.Equal(1f, list.ScrollbarMail.verticalNormalizedPosition);
        Assert.False(list.JoystickBack.enabled);
        Assert.Equal(2, list.content.childCount);
        Assert.False(Row(1).newFlag.activeSelf);
        Object.DestroyImmediate(GameObject.Find("ReadCut"));
        MailList.mails.Clear();
        // Reloading from storage after clearing shows that the read state of mail B was stored,
        // not only set on the row.
        MailList.Load();
        Assert.True(MailList.mails[1].readed);
        Assert.Equal(3, MailList.mails.Count);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ClearMailsLeavesOnlyTheNewMail()
    {
        Scene();
        Cutscene clear = new GameObject("Clear").AddComponent<Cutscene>();
        clear.actions.Add(new NewMail { sender = "A", theme = "1", clearMails = true });
        clear.Interact();
        list.gameObject.SetActive(true);
        Assert.Equal(1, list.content.childCount);
        Assert.Equal("A", Row(0).sender.text);
    }
}
