/*
 * Carries one public flag and no messages; other scripts can read it.
 */
using UnityEngine;

public class MuteButton : MonoBehaviour {

	public bool amazonAppStore;
}
