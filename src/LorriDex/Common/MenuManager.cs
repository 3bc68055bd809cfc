using UnityEngine;
using System.Collections.Generic;

namespace LorriDex.Common
{
    // Keeps the menus of a scene by name and the history of the menus shown.
    public class MenuManager : MonoBehaviour
    {
        static MenuManager instance;

        Dictionary<string, IMenu> menus = new Dictionary<string, IMenu>();
        List<IMenu> history = new List<IMenu>();

        /// <summary>
        /// Made once a scene; when made, it registers and hides every menu of the scene.
        /// </summary>
        public static MenuManager Instance()
        {
            if (instance == null)
            {
                instance = new GameObject("MenuManager").AddComponent<MenuManager>();
                foreach (IMenu menu in FindObjectsOfType<IMenu>())
                {
                    menu.Register();
                    menu.GO().SetActive(false);
                }
            }
            return instance;
        }

        public bool RegisterMenu(string name, IMenu menu)
        {
            if (menus.ContainsKey(name))
                return false;
            menus.Add(name, menu);
            return true;
        }

        public void ShowMenu(string name, bool clearHistory = true, object data = null, bool hideCurrent = true, bool addToHistory = true)
        {
            IMenu menu;
            if (!menus.TryGetValue(name, out menu))
            {
                Debug.LogWarning("Menu " + name + " is not registered");
                return;
            }
            if (hideCurrent && history.Count > 0)
                history[history.Count - 1].GO().SetActive(false);
            if (clearHistory)
                history.Clear();
            menu.GO().SetActive(true);
            menu.OnShow(data);
            if (addToHistory)
                history.Add(menu);
        }

        /// <summary>
        /// Hides the current menu and shows the one before it; with none before it, does nothing.
        /// </summary>
        public void Back()
        {
            if (history.Count < 2)
                return;
            history[history.Count - 1].GO().SetActive(false);
            history.RemoveAt(history.Count - 1);
            history[history.Count - 1].GO().SetActive(true);
        }
    }
}
