/*
 * Panel offering four fixed energy-to-money trades. It opens on either of two click events and
 * closes when UserBase reports too little energy. Every opening rewrites the amount labels and
 * rebinds the four buttons. A trade pays out only when RemoveUserEnergy succeeds, after which it
 * adds the money and sends an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_EnergyToMoneyConverter : Panels {

    public Button ConvertButton1;
	public Button ConvertButton2;
	public Button ConvertButton3;
	public Button ConvertButton4;

	public Text txt_ConvertEnergyValue1;
	public Text txt_ConvertEnergyValue2;
	public Text txt_ConvertEnergyValue3;
	public Text txt_ConvertEnergyValue4;
	public Text txt_ConvertedMoneyValue1;
	public Text txt_ConvertedMoneyValue2;
	public Text txt_ConvertedMoneyValue3;
	public Text txt_ConvertedMoneyValue4;

    public override void Awake ()
	{
		base.Awake ();
		UIC_EnergyConvertButton.OnConvertEnergyClick += OpenConvertPanel;
		UIC_UserMoney.OnConvertEnergyClick += OpenConvertPanel;
		// On that event, P_NoMoneyEnergy opens its energy message, so this panel closes at the
		// same moment.
		UserBase.OnNotEnoughEnergy += noEnergy;
		ClosePanel ();
	}

    void OnDestroy ()
    {
        UIC_EnergyConvertButton.OnConvertEnergyClick -= OpenConvertPanel;
        UIC_UserMoney.OnConvertEnergyClick -= OpenConvertPanel;
        UserBase.OnNotEnoughEnergy -= noEnergy;
    }

	/// <summary>
	/// The needed amount is ignored; the event only triggers closing.
	/// </summary>
	void noEnergy(int EnergyValue)
	{
		ClosePanel ();
	}

	void OpenConvertPanel()
	{
		// The labels are hard-coded and must match the amounts in ConvertEnergy1–4. The rate rises
		// with size: 1 gives 1000 per energy, 5 gives 1500, and 10 or 25 give 2000.
		txt_ConvertEnergyValue1.text = "1";
		txt_ConvertEnergyValue2.text = "5";
		txt_ConvertEnergyValue3.text = "10";
		txt_ConvertEnergyValue4.text = "25";
		txt_ConvertedMoneyValue1.text = "1000";
		txt_ConvertedMoneyValue2.text = "7500";
		txt_ConvertedMoneyValue3.text = "20000";
		txt_ConvertedMoneyValue4.text = "50000";

		// Without clearing, each reopening would add another listener, and one click would convert
		// several times.
		ConvertButton1.onClick.RemoveAllListeners();
		ConvertButton1.onClick.AddListener(()=>
		{
			ConvertEnergy1();
		});

		ConvertButton2.onClick.RemoveAllListeners();
		ConvertButton2.onClick.AddListener(()=>
		{
			ConvertEnergy2();
		});

		ConvertButton3.onClick.RemoveAllListeners();
		ConvertButton3.onClick.AddListener(()=>
		{
			ConvertEnergy3();
		});

		ConvertButton4.onClick.RemoveAllListeners();
		ConvertButton4.onClick.AddListener(()=>
		{
			ConvertEnergy4();
		});
		OpenPanel(true);
	}


	void ConvertEnergy1()
	{
		// Money is added only when the energy removal reports success; a failed removal changes
		// nothing here.
		if(User.currentUser.RemoveUserEnergy(1))
		{
			User.currentUser.AddUserMoney(1000);
			// The analytics label repeats the trade amounts and needs editing with them.
			SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "ConvertEnergy", "01 > 1000");
		}
	}

	void ConvertEnergy2()
	{
		if(User.currentUser.RemoveUserEnergy(5))
		{
			User.currentUser.AddUserMoney(7500);
			SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "ConvertEnergy", "05 > 7500");
		}
	}

	void ConvertEnergy3()
	{
		if(User.currentUser.RemoveUserEnergy(10))
		{
			User.currentUser.AddUserMoney(20000);
			SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "ConvertEnergy", "10 > 20000");
		}
	}

	void ConvertEnergy4()
	{
		if(User.currentUser.RemoveUserEnergy(25))
		{
			User.currentUser.AddUserMoney(50000);
			SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "ConvertEnergy", "25 > 50000");
		}
	}
}
