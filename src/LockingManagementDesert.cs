/*
 * A script holding only a static level number, starting at 1.
 */
using UnityEngine;
using System.Collections;

public class LockingManagementDesert : MonoBehaviour
{
	public static int LevelNumber = 1;
}
