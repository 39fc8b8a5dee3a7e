using UnityEngine;

/// <summary>
/// The mission select; ContentFiller reports the tapped mission button here.
/// </summary>
public class LevelSelectorMenu : SimpleMenu<LevelSelectorMenu>
{
    public ContentFiller content;

    public void OnLevelClocked(LevelButton button)
    {
        SimpleMenu<BreefingMenu>.Show();
        Menu<BreefingMenu>.Instance.levelNumber = button.levelTag;
    }

    // Shown again after a mission: the buttons follow the progress saved meanwhile, by
    // ContentFiller's rule. On the first show there are no buttons yet.
    void OnEnable()
    {
        for (int i = 0; i < content.transform.childCount; i++)
        {
            LevelButton button = content.transform.GetChild(i).GetComponent<LevelButton>();
            button.locked = button.levelTag > PlayerPrefs.GetInt("unlockedLevel", 1);
        }
    }
}
