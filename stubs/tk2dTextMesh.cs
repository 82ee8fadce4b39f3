// Stand-in for 2D Toolkit's tk2dTextMesh: world-space text. In the kit, changes show after Commit
// rebuilds the mesh; here there is no mesh, so Commit has nothing to rebuild.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;

	public void Commit() {
	}
}
