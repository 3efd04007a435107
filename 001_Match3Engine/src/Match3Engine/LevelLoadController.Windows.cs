/*
 * LevelLoadController's part that waits on the level-complete window (UILevelCompleteWindow): the won
 * level's coins, stars and bonuses shown in it.
 */
namespace Match3Engine
{
    public partial class LevelLoadController
    {
        partial void ShowLevelComplete(LevelFinishData lfd)
        {
            UILevelCompleteWindow window = UIMainController.Instance.GetWindow<UILevelCompleteWindow>("LevelComplete");
            window.SetData(lfd, lfd.levelNum);
            window.OpenWindow();
        }
    }
}
