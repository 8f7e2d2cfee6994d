using UnityEngine;

public class P_VehiclePartAttachWindow : MonoBehaviour {

    public GameObject Container;
	// Use this for initialization
	void Awake () {
        // The container starts hidden whenever this window loads.
        Container.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
