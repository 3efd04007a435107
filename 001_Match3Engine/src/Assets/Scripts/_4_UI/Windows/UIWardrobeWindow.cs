/*
 * Window hosting a wardrobe container: the container is initialized when the window is created and
 * refreshed on every opening, and closing always goes through the CloseWindow(true) overload.
 */
namespace Assets.Scripts._4_UI.Windows
{
    internal class UIWardrobeWindow : UIBaseWindow
    {
        public UIWardrobeContainer WardrobeContainer;

        public override void CloseWindow()
        {
            CloseWindow(true);
        }

        public override void OpenWindow()
        {
            base.OpenWindow();
            WardrobeContainer.UpdateContainer();
        }

        protected override void CreateWindow()
        {
            base.CreateWindow();
            WardrobeContainer.Init();
        }
    }
}
