// Stand-in for FPSPlayer, the player controller of a first-person asset: only its hit points.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100;
}
