/*
 * Stops the device screen from sleeping once this component starts.
 */
using UnityEngine;

public class naoDormir : MonoBehaviour {

	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Update () {
	}
}
