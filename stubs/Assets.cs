// Stand-ins for the third-party Unity assets and samples the scripts call: SWS path mover, Standard
// Assets camera follow, DG.Tweening (only a using), the Reporter log viewer, BikeCamera,
// MapCanvasController and IKControl. Members the scripts call only.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		// Seconds the mover stays paused.
		public float paused;
		public void Pause(float seconds) => paused = seconds;
		void Update() { if (paused > 0) paused -= Time.deltaTime; }
	}
}

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour { public Transform target; }
}

namespace DG.Tweening { }

// No GUI renderer here: each draw pass is counted.
public class Reporter : MonoBehaviour
{
	public int drawPasses;
	public void OnGUIDraw() => drawPasses++;
}

public class BikeCamera : MonoBehaviour { public Transform target, BikerMan; }
public class MapCanvasController : MonoBehaviour { public Transform playerTransform; }
public class IKControl : MonoBehaviour { public Transform rightHandObj; }
