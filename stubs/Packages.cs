// Stand-ins for outside packages that the scripts name: the minimap (MapCanvasController), the
// vehicle physics (EVP.EngineScript), the tween library (DG.Tweening) and Unity Ads
// (UnityEngine.Advertisements). They hold only what the scripts use: two static values and two
// namespaces that are imported and never used.
using UnityEngine;

public class MapCanvasController
{
	// The transform that the minimap centres on.
	public static Transform playerTransform;
}

namespace EVP
{
	public class EngineScript
	{
		// Holds the accelerator down, as the race button does.
		public static bool racePressed;
	}
}

namespace DG.Tweening { }

namespace UnityEngine.Advertisements { }
