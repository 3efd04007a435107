/*
 * Loads the canvas and the named window prefabs asynchronously through the resource loader. Each
 * result is cached as a promise, so repeated requests share one instance. Windows are created
 * inactive under the canvas container chosen by name, which means LoadCanvas must resolve before
 * any window is loaded. It also answers, through a predicate supplied by the caller, whether the
 * login screen should be split for a given number of auth buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BackOfficeSDK
{
    internal class WindowManager : IWindowManager
    {
        private readonly ResourceLoader _resourceLoader;
        /// <summary>
        /// Supplied by the caller, so the split rule lives outside this class.
        /// </summary>
        private readonly Predicate<int> _loginScreenSplitPredicate;

        private CanvasWindow _canvas;
        private Promise<ICanvasWindow> _canvasPromise;
        /// <summary>
        /// One promise per window name; it is added before loading starts, so requests that arrive
        /// during loading get the same promise.
        /// </summary>
        private Dictionary<string, Promise<IWindow>> _windowPromises = new Dictionary<string, Promise<IWindow>>();

        public WindowManager(ResourceLoader resourceLoader, Predicate<int> loginScreenSplitPredicate)
        {
            _resourceLoader = resourceLoader;
            _loginScreenSplitPredicate = loginScreenSplitPredicate;
        }

        ICanvasWindow IWindowManager.Canvas => _canvas;

        IPromise<ICanvasWindow> IWindowManager.LoadCanvas()
        {
            // Only the first call starts a load, and later calls return the same promise, whether
            // it is pending or resolved.
            if (_canvasPromise == null)
            {
                _canvasPromise = new Promise<ICanvasWindow>();
                _resourceLoader.LoadAsync("Canvas").Done(go =>
                {
                    _canvas = UnityEngine.Object.Instantiate(go).GetComponent<CanvasWindow>();
                    UnityEngine.Object.DontDestroyOnLoad(_canvas.gameObject);
                    // The canvas survives scene loads and starts inactive, so activating it is
                    // left to the caller.
                    _canvas.gameObject.SetActive(false);

                    _canvasPromise.Resolve(_canvas);
                });
            }
            return _canvasPromise;
        }

        IPromise<T> IWindowManager.LoadWindow<T>(string windowName)
        {
            var promise = new Promise<T>();
            var parent = GetParentByWindowName(windowName);
            // The "as" cast gives null when the window is not a T, and the promise still resolves
            // with that null.
            LoadWindow(windowName, parent).Done(w => promise.Resolve(w as T));
            return promise;
        }

        IPromise<IWindow> IWindowManager.LoadWindow(string windowName)
        {
            var parent = GetParentByWindowName(windowName);
            return LoadWindow(windowName, parent);
        }


        bool IWindowManager.ShouldLoginScreenBeSplitted(int authButtonsCount)
        {
            return _loginScreenSplitPredicate(authButtonsCount);
        }

        private RectTransform GetParentByWindowName(string windowName)
        {
            // Reads _canvas, so this throws if LoadCanvas has not resolved yet; "Header" goes to
            // the header container, three service names go to the service container, and every
            // other name goes to the body.
            switch (windowName)
            {
                case "Header": return _canvas.HeaderContainer;
                case "LoadingScreen": return _canvas.ServiceWindowsContainer;
                case "NoConnection": return _canvas.ServiceWindowsContainer;
                case "ErrorWindow": return _canvas.ServiceWindowsContainer;
                default: return _canvas.BodyContainer;
            }
        }

        private IPromise<IWindow> LoadWindow(string windowName, RectTransform parent)
        {
            if (!_windowPromises.TryGetValue(windowName, out Promise<IWindow> promise))
            {
                promise = new Promise<IWindow>();
                _windowPromises.Add(windowName, promise);
                _resourceLoader.LoadAsync(windowName).Done(go =>
                {
                    // The parent passed on the first request for a name decides where the window
                    // sits; later requests reuse that instance.
                    var w = UnityEngine.Object.Instantiate(go, parent).GetComponent<Window>();
                    // New windows start hidden, so they appear only when opened.
                    w.gameObject.SetActive(false);
                    promise.Resolve(w);
                });
            }

            return promise;
        }
    }
}
