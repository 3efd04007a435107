/*
 * The overlay's canvas: its quit, Escape and overlay-button events, and the overlay button and black
 * screen shown or hidden.
 */
using System;

namespace BackOfficeSDK
{
    internal interface ICanvasWindow : IWindow
    {
        event Action QuitButtonClickEvent;
        event Action EcsapeButtonClickEvent;
        event Action OverlayButtonClickEvent;

        void UpdateOverlayButtonVisibility(bool value);

        void UpdateBlackScreenVisibility(bool value);
    }
}
