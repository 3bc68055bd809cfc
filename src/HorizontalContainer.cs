/*
 * Stacks the RectTransform children that carry a DivElement in a column running down from the top
 * of this rect, then resizes this rect to the column's height. Start gathers the direct children
 * in hierarchy order and lays them out through Recalculate. Add and Remove edit the list and run
 * the layout again. Centrate shifts this rect vertically by half its sizeDelta height, either at
 * once or, when given a time, by setting a speed that Update applies each frame until the target
 * is reached.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

 
[ExecuteInEditMode]
public class HorizontalContainer : MonoBehaviour
{

	/// <summary>
	/// Gap above the first child; no matching gap is added below the last one.
	/// </summary>
	public float padding;
	public float spacing;
	public bool onCenter;
	

	/// <summary>
	/// When set, Recalculate makes each child as wide as this rect; the child's height is left
	/// alone.
	/// </summary>
	public bool shrinkChildHeight;
	
    List<RectTransform> children = new List<RectTransform>();

	/// <summary>
	/// Set by a timed Centrate and cleared by Update once targetPos is reached; centrateSpeed is in
	/// units per second and may be negative.
	/// </summary>
	bool smoothCentrate = false;
	float centrateSpeed;
	Vector2 targetPos;

	void Start()
    {
        children.Clear();

        // Only direct children are visited, and those without a DivElement stay out of the layout.
        foreach (Transform t in transform)
        {
            DivElement div = t.GetComponent<DivElement>();

            if (div == null)
                continue;


            children.Add(t as RectTransform);


        }
        Recalculate();

        if (onCenter)
        {
			Centrate();
        }

    }

    public void Add(RectTransform child)
    {
        if (child == null)
            return;

        // Attaching DivElement makes the child pass the same filter that Start uses.
        if(child.GetComponent<DivElement>()== null)
        {
            child.gameObject.AddComponent<DivElement>();
        }

        children.Add(child);

        Recalculate();
    }

    public void Remove(RectTransform child)
    {
        if (!children.Contains(child))
            return;

        children.Remove(child);

        Recalculate();
    }

    /// <summary>
    /// Destroys the listed objects without calling Recalculate, so this rect keeps its old height.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < children.Count; i++)
        {
            if (children[i] != null)
                DestroyImmediate(children[i].gameObject);
        }
        children.Clear();
    }

    public void Recalculate()
    {
        
        RectTransform parent = transform as RectTransform;
        Vector2 pos = new Vector2(0, -padding);
        foreach (var child in children)
        {
            if (child == null || child.gameObject.activeSelf == false)
                continue;
            if (parent == null)
                continue;
            // startPos and endPos are the child's bottom-left and top-right corners, measured from
            // the parent's top centre, so the child keeps its size and place when its anchors
            // collapse to that point.
            var startPos = new Vector2(
                                child.anchorMin.x * parent.rect.width + child.offsetMin.x - (parent.rect.width / 2), 
                                child.anchorMin.y * parent.rect.height + child.offsetMin.y - parent.rect.height
                                );
            var endPos = new Vector2(

                                child.anchorMax.x * parent.rect.width + child.offsetMax.x - (parent.rect.width / 2), 
                                child.anchorMax.y * parent.rect.height + child.offsetMax.y - parent.rect.height
                                );
            child.anchorMax = child.anchorMin = new Vector2(.5f, 1);
            child.offsetMin = startPos;
            child.offsetMax = endPos;
            // With the pivot on the top edge, anchoredPosition puts the child's top edge pos.y
            // below this rect's top.
            child.pivot = new Vector2(.5f, 1);
            
            child.anchoredPosition = pos;
            
            if (shrinkChildHeight)
            {
                Vector2 sizeDelta = child.sizeDelta;
                sizeDelta.x = parent.rect.width;
                child.sizeDelta = sizeDelta;
            }
            // Example: padding 10, spacing 5 and two children 50 high put the tops at -10 and -65
            // and leave pos.y at -120; the trailing spacing is included.
            pos.y -= (child.rect.height) + (spacing);
        }
        parent = transform.parent as RectTransform;
        RectTransform cparent = transform as RectTransform;

        if (cparent != null && parent != null)
        {
            // With sizeDelta zeroed, h is the height given by the anchors alone, so a sizeDelta.y
            // of -pos.y - h makes the total height -pos.y, which is 120 in the example; the width
            // is left at its anchored width.
            cparent.sizeDelta = new Vector2(0, 0);
            float h = cparent.anchorMax.y * parent.rect.height + cparent.offsetMax.y - (cparent.anchorMin.y * parent.rect.height + cparent.offsetMin.y);
            cparent.sizeDelta = new Vector2(0, -pos.y-h);
        }
    }

	void Update()
	{
		if (smoothCentrate) 
		{
			RectTransform parent = transform.parent as RectTransform;
			RectTransform cparent = transform as RectTransform;
			if (cparent != null && parent != null)
            {
				float moveDelta = centrateSpeed * Time.deltaTime;
				// Snaps to the target once one more step would overshoot it, so the movement ends
				// whichever way it runs.
				if (Mathf.Abs(moveDelta) > Mathf.Abs(targetPos.y - cparent.anchoredPosition.y))
				{
					cparent.anchoredPosition = targetPos;
					smoothCentrate = false;
				} 
				else
				{
					Vector2 cpos = cparent.anchoredPosition;
					cpos.y += moveDelta;
					cparent.anchoredPosition = cpos;
				}
            }
			 
		}

	}

	public void Centrate(float time = 0)
    {
		// Times under 0.1 seconds move the rect at once instead of animating it.
		if(time<0.1f)
        {
	        RectTransform parent = transform.parent as RectTransform;
	        RectTransform cparent = transform as RectTransform;
			if (cparent != null && parent != null)
            {
	        	Vector2 cpos = cparent.anchoredPosition;

                cpos.y = cparent.sizeDelta.y / 2;

                cparent.anchoredPosition = cpos;
            }
		}
	    else{
	    	RectTransform parent = transform.parent as RectTransform;
	        RectTransform cparent = transform as RectTransform;

			if (cparent != null && parent != null)
            {
            	smoothCentrate = true;
            	targetPos = cparent.anchoredPosition;
                targetPos.y = cparent.sizeDelta.y / 2;

                // Example: sizeDelta.y 200, current y 0 and time 2 give a target of 100 and a
                // speed of 50 per second.
                centrateSpeed = (targetPos.y - cparent.anchoredPosition.y) / time;
			}
		}
	}
}
