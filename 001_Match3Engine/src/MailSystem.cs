/*
 * The player's mailbox (GameController.MailSystem). The mails that the game can send are read once from
 * Resources/Mails.xml: each <mail id="..."> element is one Mail (its popup, texts and <reward> elements,
 * read by Mail.ReadXml). The mails that the player holds are kept in the saves (SavesData.Mails): a mail
 * added goes in once and tells the open windows (MailAdded), one removed tells them too (MailRemoved).
 * Claiming a mail takes it out of the mailbox and pays its rewards: once for each mail, as the claimed
 * mails' ids are kept in the saves (SavesData.ClaimedMails), so a claimed mail is never added again.
 * A mail is shown in its popup, the window named by the mail's prefab name, at once or in the garden's
 * queue of events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Assets.Scripts.Core;
using UnityEngine;

public class MailSystem
{
	private const string MailsResource = "Mails";

	private Dictionary<string, Mail> _mails;

	private static SavesData Saves
	{
		get { return MonoSingleton<StorageController>.Instance.SavesData; }
	}

	public Mail GetMailById(string id)
	{
		Mail mail;
		if (id == null || !GetMails().TryGetValue(id, out mail))
		{
			Debug.LogErrorFormat("Unknown mail: {0}", id);
			return null;
		}
		return mail;
	}

	public bool HasMail(string id)
	{
		return Saves.Mails.Exists(x => x.Name == id);
	}

	public void AddMail(string id)
	{
		AddMail(GetMailById(id));
	}

	public void RemoveMail(string id)
	{
		if (Saves.Mails.RemoveAll(x => x.Name == id) > 0)
		{
			UIMainController.Instance.NotifyActiveWindows(new UIEventsMailsArgs { eventType = UIEventType.MailRemoved, MailId = id });
		}
	}

	public void ClaimMail(Mail mail, bool receiveRewards)
	{
		if (mail == null)
		{
			return;
		}
		RemoveMail(mail.Id);
		if (!receiveRewards || Saves.ClaimedMails.Contains(mail.Id))
		{
			return;
		}
		Saves.ClaimedMails.Add(mail.Id);
		mail.ReceiveAllRewards();
		MonoSingleton<StorageController>.Instance.SaveAll();
	}

	public void AddMailAndOpen(Mail mail)
	{
		if (mail == null)
		{
			return;
		}
		AddMail(mail);
		UIMainController.Instance.GetWindow<UIBaseMailPopup>(mail.PrefabName).OpenMailPopup(mail, null);
	}

	public void AddMailAndOpenInQueue(Mail mail, Action<PopupCallbackParameters> callback, string id = null)
	{
		if (mail == null)
		{
			return;
		}
		AddMail(mail);
		MonoSingleton<GameController>.Instance.GardenSceneGameEventsQueue.Enqueue(
			new ShowPopupGameEvent<UIBaseMailPopup>(mail.PrefabName, w => w.OpenMailPopup(mail, callback), GameEventsPriority.Normal, id ?? mail.Id));
	}

	private void AddMail(Mail mail)
	{
		if (mail == null || HasMail(mail.Id) || Saves.ClaimedMails.Contains(mail.Id))
		{
			return;
		}
		Saves.Mails.Add(new MailSaveItem { Name = mail.Id });
		UIMainController.Instance.NotifyActiveWindows(new UIEventsMailsArgs { eventType = UIEventType.MailAdded, MailId = mail.Id });
	}

	private Dictionary<string, Mail> GetMails()
	{
		if (_mails == null)
		{
			_mails = new Dictionary<string, Mail>();
			TextAsset asset = Resources.Load<TextAsset>(MailsResource);
			if (asset == null)
			{
				Debug.LogError("No mails to read");
				return _mails;
			}
			using (XmlReader xml = XmlReader.Create(new MemoryStream(asset.bytes)))
			{
				while (xml.ReadToFollowing("mail"))
				{
					var mail = new Mail(xml.GetAttribute("id"));
					if (mail.ReadXml(xml.ReadSubtree()))
					{
						_mails[mail.Id] = mail;
					}
				}
			}
		}
		return _mails;
	}
}
