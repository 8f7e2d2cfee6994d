/*
 * Shows the current user's energy as text, filled at Start and refreshed on every energy-change
 * event.
 */
using UnityEngine;
using UnityEngine.UI;


	public class UIC_UserEnergy : MonoBehaviour {

		public Text TextValue;

		// MB-methods
		void Awake(){

			// This replaces any Inspector assignment, so the first child must carry a Text.
			TextValue = transform.GetChild(0).GetComponent<Text>();
			//listen on events
			User.OnUserEnergyChange += UpdateValue;
		}

		void OnDestroy(){
			User.OnUserEnergyChange -= UpdateValue;
		}


		void Start () {
			UpdateValue();
		}

		/// <summary>
		/// updates the text
		/// </summary>
		void UpdateValue(){
			TextValue.text = User.currentUser.UserEnergy.ToString();
		}

	}
