/// <summary>
/// The level screen that the briefing opens; going back leaves it for the mission select beneath.
/// </summary>
public class LevelView : SimpleMenu<LevelView>
{
}
