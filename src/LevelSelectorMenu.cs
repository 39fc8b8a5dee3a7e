/// <summary>
/// The mission select; ContentFiller reports the tapped mission button here.
/// </summary>
public class LevelSelectorMenu : SimpleMenu<LevelSelectorMenu>
{
    public void OnLevelClocked(LevelButton button)
    {
        SimpleMenu<BreefingMenu>.Show();
        Menu<BreefingMenu>.Instance.levelNumber = button.levelTag;
    }
}
