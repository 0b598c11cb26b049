/*
 * Attaches a single public integer, index, to a GameObject.
 */
using UnityEngine;

public class SelectItem : MonoBehaviour {
     public int index;
}
