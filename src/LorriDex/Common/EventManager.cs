using UnityEngine;

namespace LorriDex.Common
{
    public class EventManager
    {
        static EventManager instance;

        public static EventManager Instance()
        {
            if (instance == null)
                instance = new EventManager();
            return instance;
        }

        // Sends the event's name as a message to every active object; a script's method of that name handles it.
        public void TriggerEvent(string name)
        {
            foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
                go.SendMessage(name, null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
