/*
 * Runs an iTween ValueTo on a throwaway GameObject and forwards each tweened float, Vector3 or
 * Color to a delegate. Helper creates the object and stores the argument table. The caller sets
 * the matching callback, then calls one Run method, which points iTween's update and completion
 * messages back at this object. When the tween ends, DestroyOnFinish removes the helper and
 * toDestroy, if one was given.
 */
using UnityEngine;
using System.Collections;

public class ITweenHelper : MonoBehaviour
{
    public delegate void FloatCallback(float p);

    public delegate void Vector3Callback(Vector3 v);

    public delegate void ColorCallback(Color c);

    public FloatCallback floatCallback;
    public Vector3Callback vector3Callback;
    public ColorCallback colorCallback;
    /// <summary>
    /// Argument table for iTween.ValueTo; the Run methods change it in place, so any other holder
    /// of this table sees the replaced callback keys.
    /// </summary>
    public Hashtable ht;
    public GameObject toDestroy;

    public static ITweenHelper Helper(Hashtable ht, GameObject todestroy = null)
    {
        GameObject go = new GameObject("ITweenHelper");
        ITweenHelper helper = go.AddComponent<ITweenHelper>();
        helper.ht = ht;
        helper.toDestroy = todestroy;
        return helper;
    }

    public void RunFloat()
    {
        // Caller-supplied update and complete entries are dropped first, because Hashtable.Add
        // throws on an existing key and this helper must receive those messages itself.
        if (ht.Contains("onupdate"))
        {
            ht.Remove("onupdate");
        }
        if (ht.Contains("onupdatetarget"))
        {
            ht.Remove("onupdatetarget");
        }
        if (ht.Contains("oncomplete"))
        {
            ht.Remove("oncomplete");
        }
        if (ht.Contains("oncompletetarget"))
        {
            ht.Remove("oncompletetarget");
        }
        // iTween sends onupdate by method name to the onupdatetarget object, so OnFloatUpdate gets
        // each value; ht must still supply the from and to values.
        ht.Add("onupdatetarget", gameObject);
        ht.Add("onupdate", "OnFloatUpdate");
        ht.Add("oncompletetarget", gameObject);
        ht.Add("oncomplete", "DestroyOnFinish");
        iTween.ValueTo(gameObject, ht);
    }

    public void RunVector3()
    {
        if (ht.Contains("onupdate"))
        {
            ht.Remove("onupdate");
        }
        if (ht.Contains("onupdatetarget"))
        {
            ht.Remove("onupdatetarget");
        }
        if (ht.Contains("oncomplete"))
        {
            ht.Remove("oncomplete");
        }
        if (ht.Contains("oncompletetarget"))
        {
            ht.Remove("oncompletetarget");
        }
        ht.Add("onupdatetarget", gameObject);
        ht.Add("onupdate", "OnVector3Update");
        ht.Add("oncompletetarget", gameObject);
        ht.Add("oncomplete", "DestroyOnFinish");
        iTween.ValueTo(gameObject, ht);
    }

    public void RunColor()
    {
        if (ht.Contains("onupdate"))
        {
            ht.Remove("onupdate");
        }
        if (ht.Contains("onupdatetarget"))
        {
            ht.Remove("onupdatetarget");
        }
        if (ht.Contains("oncomplete"))
        {
            ht.Remove("oncomplete");
        }
        if (ht.Contains("oncompletetarget"))
        {
            ht.Remove("oncompletetarget");
        }
        ht.Add("onupdatetarget", gameObject);
        ht.Add("onupdate", "OnColorUpdate");
        ht.Add("oncompletetarget", gameObject);
        ht.Add("oncomplete", "DestroyOnFinish");
        iTween.ValueTo(gameObject, ht);
    }

    public void DestroyOnFinish()
    {
        // toDestroy is optional, and the helper's own object is destroyed either way.
        if (toDestroy != null)
        {
            Destroy(toDestroy);
        }
        Destroy(gameObject);
    }

    public void OnFloatUpdate(float p)
    {
        // With no callback set the value is dropped, so a callback assigned after the tween starts
        // sees only later values.
        if (floatCallback != null)
        {
            floatCallback(p);
        }
    }

    public void OnVector3Update(Vector3 v)
    {
        if (vector3Callback != null)
        {
            vector3Callback(v);
        }
    }

    public void OnColorUpdate(Color c)
    {
        if (colorCallback != null)
        {
            colorCallback(c);
        }
    }
}
