// Stand-in for the NGUI kit's UISlider: a bar showing a value from 0 to 1.
using UnityEngine;

public class UISlider : MonoBehaviour {
	[SerializeField] private float current;

	public float value {
		get { return current; }
		set { current = Mathf.Clamp01(value); }
	}
}
