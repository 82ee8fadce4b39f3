// Stand-in for the NGUI kit's UIPanel: a group of widgets sharing one alpha.
using UnityEngine;

public class UIPanel : MonoBehaviour {
	public float alpha = 1f;
}
