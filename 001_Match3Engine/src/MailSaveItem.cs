/*
 * Serializable holder carrying only a mail item's name.
 */
using System;

[Serializable]
public class MailSaveItem {
    public string Name;
}
