using UnityEngine;

namespace LorriDex.Common
{
// IMenu is a base class for all menus.

    public class IMenu : MonoBehaviour
    {
        /// <summary>
        /// Cached so that the fallback name built from the instance id stays the same for this
        /// object.
        /// </summary>
        private string _menuName;
        private void Start()
        {
        }

        // Getter for menu name.
        public virtual string GetName()
        {
            if (string.IsNullOrEmpty(_menuName))
            {
                _menuName = "menu" + GetInstanceID().ToString();
            }
            return _menuName;
        }
    
        // Registers menu.
        public virtual bool Register()
        {
            // Registers under GetName(), so two menus that share a name go through MenuManager
            // under the same key.
            return MenuManager.Instance().RegisterMenu(GetName(), this);
        }

        public virtual void Back()
        {
            MenuManager.Instance().Back();
        }

        // Returns attached to menu gameobject.
        public virtual GameObject GO()
        {
            return gameObject;
        }

        // Shows menu with given name.
        public virtual void ShowMenu(string name)
        {
            MenuManager.Instance().ShowMenu (name, false, null, true, true);
        }

        // Hides menu.
        public virtual void Hide()
        {
            // Calls MenuManager.Back before deactivating this object.
            MenuManager.Instance().Back ();
            gameObject.SetActive(false);
        }

        // Triggers event with name.
        public  virtual void TriggerEvent(string name)
        {
            EventManager.Instance().TriggerEvent(name);
        }

        // Loads level by name.
        public virtual void LoadLevel(string name)
        {
            // Synchronous load; SceneLoader gives the background load with a loading menu.
            Application.LoadLevel(name);
        }

        // Loads level by index.
        public virtual void LoadLevel(int l)
        {
            Application.LoadLevel(l);
        }

        // Called when menu is showing with data.
        public virtual void OnShow(object data)
        {
        }
    }
}
