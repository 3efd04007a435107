/*
 * The screen shown over the UI while a scene loads; SceneLoader waits for its animation to end
 * before it loads the next scene.
 */
public class UISceneLoadingScreen : UIBaseWindow
{
}
