// Stand-in for iTween: not iTween. Only ValueTo, as the game calls it: it moves a float, Vector3 or
// Color from "from" to "to" linearly over "time" seconds (1 when absent) on the frame clock, sends each
// value as the "onupdate" message to "onupdatetarget", and at the end, after a last update of exactly
// "to", sends "oncomplete" to "oncompletetarget". A target left out is the tweened object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    float time = 1;
    float elapsed;

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        if (args.Contains("time"))
            tween.time = Convert.ToSingle(args["time"]);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(1, elapsed / time);
        Send("onupdate", Value(t));
        if (t < 1)
            return;
        Destroy(this);
        Send("oncomplete", null);
    }

    object Value(float t)
    {
        object to = args["to"];
        // The last update lerps from "to" itself, so it is exactly "to".
        object from = t < 1 ? args["from"] : to;
        if (from is Vector3)
            return Vector3.Lerp((Vector3)from, (Vector3)to, t);
        if (from is Color)
            return Color.Lerp((Color)from, (Color)to, t);
        float a = Convert.ToSingle(from);
        return a + (Convert.ToSingle(to) - a) * t;
    }

    void Send(string message, object value)
    {
        string method = args[message] as string;
        GameObject target = args[message + "target"] as GameObject ?? gameObject;
        if (method != null)
            target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }
}
