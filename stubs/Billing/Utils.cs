// Stand-in for the Google Play billing plugin's Prime31.Utils: logObject logs what it is given
// (a list item by item).
using System.Collections;
using UnityEngine;

namespace Prime31 {
	public static class Utils {
		public static void logObject(object obj) {
			IEnumerable list = obj as IEnumerable;
			if (list == null || obj is string) {
				Debug.Log(obj);
				return;
			}
			foreach (object item in list) {
				Debug.Log(item);
			}
		}
	}
}
