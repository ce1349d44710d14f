// Stand-in for the radar asset's component (RadarSystem): the scripts only turn it on and off.
using UnityEngine;

public class RadarSystem : MonoBehaviour {
}
