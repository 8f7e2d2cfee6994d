/*
 * Forwards Unity's per-frame Update to any static OnUpdate subscribers, letting non-MonoBehaviour
 * code tick.
 */
using UnityEngine;

public class CustomClassUpdate : MonoBehaviour {

	public delegate void CustomUpdateAction();
	public static event CustomUpdateAction OnUpdate;
	void Start () {	
	}
	
	void Update () {
		if (OnUpdate != null) {
			OnUpdate();
		}
	}
}
