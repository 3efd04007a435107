/*
 * A customizable object tied to a shop element. It can open customization, show a preview, apply
 * or decline it, reset it, be bought quickly, give a reward, focus the camera, and be enabled or
 * disabled. The steps that take time report completion through callbacks.
 */
using System;
using UnityEngine;

public interface ICustomization
{
    ShopElement ShopElement { get; }

    /// <summary>
    /// The camera focuses by default here, while SetCustomization defaults to not focusing it.
    /// </summary>
    void FastPurchase(Action onComplete, bool focusCamera = true);

    /// <summary>
    /// Return TRUE if customization is opened and FALSE if its already customized
    /// </summary>
    bool OpenCustomization();

    void SetCustomizationPreview();

    void ApplyCustomization();

    void DeclineCustomization();
    
    void ReceiveReward(Action onComplete);

    void FocusCamera(Action onComplete = null);

    Vector3 GetPosition();

    void EnableObject();


    void DisableObject();

    bool IsObjectEnabled();
    
    void SetCustomization(bool focusCamera = false);

    void ResetCustomization();
}
