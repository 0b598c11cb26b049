/*
 * Applies the sorting layer name _name and order index once, in Start, to whichever of
 * LineRenderer, TrailRenderer and ParticleRenderer sit on the same GameObject, skipping any that
 * are absent.
 */
using UnityEngine;

public class SortLayerInGame : MonoBehaviour {
	public string _name;
	public int index;
	void Start () {
		if(GetComponent<LineRenderer>()!=null)
		{
			GetComponent<LineRenderer>().sortingLayerName = _name;
			GetComponent<LineRenderer>().sortingOrder = index;
		}
		if(GetComponent<TrailRenderer>()!=null)
		{
			GetComponent<TrailRenderer>().sortingLayerName = _name;
			GetComponent<TrailRenderer>().sortingOrder = index;
		}
		if(GetComponent<ParticleRenderer>()!=null)
		{
			GetComponent<ParticleRenderer>().sortingLayerName = _name;
			GetComponent<ParticleRenderer>().sortingOrder = index;
		}
	}
}
