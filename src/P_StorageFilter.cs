/*
 * Adds a menu entry for a component whose Start and Update are empty, so it does nothing at
 * runtime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Purchasing;
using Stores;
using TMPro;

[AddComponentMenu("Gaspump_Frontend/Panels/OtherPanel/P_StorageFilter")]
public class P_StorageFilter : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
