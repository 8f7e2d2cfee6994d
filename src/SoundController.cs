/*
 * Plays interface and private-life sound clips through a single AudioSource taken from the same
 * GameObject in Awake. Most Play methods delegate to PlayOneShot, which ignores unassigned clips
 * and, by default, skips a clip while the source is already playing, so overlapping sounds are
 * dropped rather than layered.
 */
using UnityEngine;

public class SoundController : SA_Singleton<SoundController> {
	private AudioSource AS;
	
	public AudioClip ButtonClick1;
	public AudioClip ButtonClick2;
	
	public AudioClip PanelOpen;
	public AudioClip PanelClose;
	
	public AudioClip NoMoneyPanelOpen;
	public AudioClip NoMoneyPanelClose;
	public AudioClip NoEnergyPanelOpen;
	public AudioClip NoEnergyPanelClose;
	public AudioClip NoTicketPanelOpen;
	public AudioClip NoTicketPanelClose;

	public AudioClip PrivateLifeBuy;
	public AudioClip PrivateLifeEat;
	public AudioClip PrivateLifeUse;
	
	void Awake () {
		// Every Play method uses AS, so Awake must have run on a GameObject that has an
		// AudioSource before any call.
		AS = this.gameObject.GetComponent<AudioSource>();
	}
	
	public void PlayButtonClick(int ButtonID = 1)
	{
		// Any ID other than 2 plays ButtonClick1; unlike PlayOneShot, this path does not check for
		// an unassigned clip.
		switch(ButtonID)
		{
			case 1:
				if(!AS.isPlaying)
					AS.PlayOneShot(ButtonClick1);
			break;
			
			case 2:
				if(!AS.isPlaying)
					AS.PlayOneShot(ButtonClick2);
			break;
			
			default:
				if(!AS.isPlaying)
					AS.PlayOneShot(ButtonClick1);
			break;
		}
	}
	
	public void PlayPanelOpen()
	{
		PlayOneShot(PanelOpen);
	}
	
	public void PlayPanelClose()
	{
		PlayOneShot(PanelClose);
	}
	
	public void PlayNoMoneyPanelOpen()
	{
		PlayOneShot(NoMoneyPanelOpen);
	}
	
	public void PlayNoMoneyPanelClose()
	{
		PlayOneShot(NoMoneyPanelClose);
	}
	
	public void PlayNoEnergyPanelOpen()
	{
		PlayOneShot(NoEnergyPanelOpen);
	}
	
	public void PlayNoEnergyPanelClose()
	{
		PlayOneShot(NoEnergyPanelClose);
	}
	
	public void PlayNoTicketPanelOpen()
	{
		PlayOneShot(NoTicketPanelOpen);
	}
	
	public void PlayNoTicketPanelClose()
	{
		PlayOneShot(NoTicketPanelClose);
	}
	
	public void PlayPrivateLifeBuy()
	{
		PlayOneShot(PrivateLifeBuy);
	}
	
	public void PlayPrivateLifeEat()
	{
		PlayOneShot(PrivateLifeEat);
	}
	
	public void PlayPrivateLifeUse()
	{
		PlayOneShot(PrivateLifeUse);
	}
	
	private void PlayOneShot(AudioClip AC, bool DontPlayIfPlaying = true)
	{
		if(AC != null)
		{
			// Every call in this class uses the default true, so a clip requested while another
			// sound plays is skipped.
			if(DontPlayIfPlaying){
				if(!AS.isPlaying)
					AS.PlayOneShot(AC);
			}else{
				AS.PlayOneShot(AC);
			}
		}
	}
}
