/*
 * Generic popup with a title, a button label and an optional image. Callers fill it through
 * OpenPopup, and the accept and decline buttons close it through CloseWindow with an Accepted or
 * Denied result.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SimplePopupDialog : BaseDialog 
{
    public TMP_Text titleTextElement;
    public TMP_Text buttonTextElement;
    
    public Image SkinImage;

    /// <summary>
    /// Does nothing on open; content comes only from a later OpenPopup call, and subclasses such as
    /// SuccessDialog override this.
    /// </summary>
    protected override void OnOpen(params object[] param)
    {
    }

    public void SetTitleTextElement(TMP_Text value)
    {
        titleTextElement = value;
    }
    
    public void OpenPopup(string titleText, string buttonText)
    {
        // Unassigned or destroyed text elements and null or empty strings are skipped, so the
        // prefab's existing text stays.
        if (titleTextElement && !String.IsNullOrEmpty(titleText))
        {
            titleTextElement.text = titleText;
        }

        if (buttonTextElement && !String.IsNullOrEmpty(buttonText))
        {
            buttonTextElement.text = buttonText;
        }
    }

    public void OpenPopup(Sprite sprite, string titleText, string buttonText)
    {
        if (titleTextElement && !String.IsNullOrEmpty(titleText))
        {
            titleTextElement.text = titleText;
        }

        if (buttonTextElement && !String.IsNullOrEmpty(buttonText))
        {
            buttonTextElement.text = buttonText;
        }

        // A null sprite keeps the current image.
        if (sprite != null)
        {
            SkinImage.sprite = sprite;
        }
    }

    public void OnAcceptButtonClick()
    {
        CloseWindow(new PopupCallbackParameters
        {
            CallbackType = PopupCallbackType.Accepted
        });
    }

    public void OnDeclineButtonClick()
    {
        CloseWindow(new PopupCallbackParameters
        {
            CallbackType = PopupCallbackType.Denied
        });
    }
}
