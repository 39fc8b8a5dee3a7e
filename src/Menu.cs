using UnityEngine;

/// <summary>
/// A screen on the MenuManager's stack.
/// </summary>
public abstract class Menu : MonoBehaviour
{
    public virtual void OnBackPressed()
    {
    }
}

public abstract class Menu<T> : Menu where T : Menu<T>
{
    public static T Instance { get; private set; }

    /// <summary>
    /// Makes a fresh T from the MenuManager's prefab and hides the menu beneath; Instance is set at
    /// once.
    /// </summary>
    protected static void Open()
    {
        Instance = MenuManager.Instance.CreateInstance<T>();
        MenuManager.Instance.OpenMenu(Instance);
    }

    /// <summary>
    /// Removes the menu, destroyed, so that it starts afresh when opened again, and shows the menu
    /// beneath.
    /// </summary>
    protected static void Close()
    {
        MenuManager.Instance.CloseMenu(Instance);
        Instance = null;
    }

    public override void OnBackPressed()
    {
        Close();
    }
}

public abstract class SimpleMenu<T> : Menu<T> where T : SimpleMenu<T>
{
    public static void Show()
    {
        Open();
    }
}
