// Stand-in for Unity Standard Assets' BloomOptimized image effect: keeps its settings, renders nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BloomOptimized : MonoBehaviour
	{
		public float threshold;
		public float intensity;
	}
}
