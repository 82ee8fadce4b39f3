// Stand-in for the NGUI kit's UICamera: in the kit it turns touches on the interface into button messages.
// Here the host sends those messages itself, so the scripts only switch it on and off (enabled).
using UnityEngine;

public class UICamera : MonoBehaviour {
}
