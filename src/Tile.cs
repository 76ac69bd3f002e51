using UnityEngine;

public class Tile : MonoBehaviour {
	public int value;
	public int power;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void setValue(int _value) {

		value = _value;
		// Log10 ratio gives log base two, so 8 yields power 3; the float result is rounded, as it may
		// fall just under whole.
		power = Mathf.RoundToInt(Mathf.Log10(_value) / Mathf.Log10(2));
		// Needs a material asset named after the value under Resources/Materials.
		GetComponent<Renderer>().material = (Material)Resources.Load("Materials/" + _value, typeof(Material));
	}
}
