using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Model {
	public class DummyPath : MonoBehaviour {
		public List<Vector3> nodes = new List<Vector3>();
		public bool forceStraightLinePath;

		public Vector3 GetPoint(float t) {
			if (nodes == null || nodes.Count == 0) {
				return Vector3.zero;
			}
			if (nodes.Count == 1) {
				return nodes[0];
			}
			t = Mathf.Clamp01(t);
			if (forceStraightLinePath || nodes.Count == 2) {
				return GetStraightLinePoint(t);
			}
			int segments = nodes.Count - 1;
			int index = Mathf.Min(Mathf.FloorToInt(t * segments), segments - 1);
			float u = t * segments - index;
			Vector3 p0 = nodes[Mathf.Max(index - 1, 0)];
			Vector3 p1 = nodes[index];
			Vector3 p2 = nodes[index + 1];
			Vector3 p3 = nodes[Mathf.Min(index + 2, segments)];
			return 0.5f * ((2 * p1) + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u) + (3 * p1 - p0 - 3 * p2 + p3) * (u * u * u));
		}

		private Vector3 GetStraightLinePoint(float t) {
			float length = 0;
			for (int i = 1; i < nodes.Count; i++) {
				length += Vector3.Distance(nodes[i - 1], nodes[i]);
			}
			float distance = t * length;
			for (int i = 1; i < nodes.Count; i++) {
				float segment = Vector3.Distance(nodes[i - 1], nodes[i]);
				if (distance <= segment && segment > 0) {
					return Vector3.Lerp(nodes[i - 1], nodes[i], distance / segment);
				}
				distance -= segment;
			}
			return nodes[nodes.Count - 1];
		}
	}
}
