using UnityEngine;

// Marks the children that a HorizontalContainer lays out.
public class DivElement : MonoBehaviour
{
}
