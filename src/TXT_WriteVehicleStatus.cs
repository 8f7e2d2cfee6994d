/*
 * Shows the parent Scrollbar's size as a condition percentage in this object's Text; for example,
 * a size of 0.734 shows "Condition: %73".
 */
using UnityEngine;
using UnityEngine.UI;

public class TXT_WriteVehicleStatus : MonoBehaviour {
	public Text txtValue;
	public Scrollbar SB;
	
	void Awake()
	{
		SB = this.transform.parent.gameObject.GetComponent<Scrollbar>();
		
		// Clears earlier listeners so only this update runs.
		SB.onValueChanged.RemoveAllListeners();
		SB.onValueChanged.AddListener(delegate(float a){	
								 UpdateCondition(SB.size);
		});
		
		txtValue = this.gameObject.GetComponent<Text>();

	}
	
	void Start () 
	{
	}
	

	public void UpdateCondition(float SSize)
	{
		txtValue.text = "Condition: %"+Mathf.Round(SSize*100);
	}
}
