/*
 * Keeps the open menus in a list used as a stack: opening hides the top menu and pushes the new
 * one, and closing removes and destroys a menu, then shows whatever is on top.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the menu prefabs and the stack of open menus; the mission select opens when the game
/// starts.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public LevelSelectorMenu LevelSelectorMenuPrefab;
    public BreefingMenu BreefingMenuPrefab;
    public LevelView LevelViewPrefab;

    public static MenuManager Instance { get; private set; }

    private List<Menu> menuStack = new List<Menu>();

    void Awake()
    {
        // Instance is set in Awake so that Start, and anything that runs after Awake, can open
        // menus.
        Instance = this;
    }

    void Start()
    {
        LevelSelectorMenu.Show();
    }

    public T CreateInstance<T>() where T : Menu
    {
        foreach (Menu prefab in new Menu[] { LevelSelectorMenuPrefab, BreefingMenuPrefab, LevelViewPrefab })
        {
            if (prefab is T)
            {
                // Copies the first prefab of type T under this object; null when none matches.
                return (T)Instantiate(prefab, transform);
            }
        }
        return null;
    }

    public void OpenMenu(Menu instance)
    {
        if (menuStack.Count > 0)
        {
            menuStack[menuStack.Count - 1].gameObject.SetActive(false);
        }
        menuStack.Add(instance);
    }

    public void CloseMenu(Menu menu)
    {
        // Remove drops the given menu wherever it sits in the list, not only at the top.
        menuStack.Remove(menu);
        Destroy(menu.gameObject);
        if (menuStack.Count > 0)
        {
            menuStack[menuStack.Count - 1].gameObject.SetActive(true);
        }
    }
}
