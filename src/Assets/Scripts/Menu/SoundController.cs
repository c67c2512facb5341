using UnityEngine;

/// <summary>Plays the menu sounds, each on its own AudioSource; the cash and gold sounds last as long as their counters run.</summary>
public class SoundController : DRAVATROSingleManager<SoundController>, IMenuSoundInterface
{
	public AudioSource ButtonSound;
	public AudioSource CashSound;
	public AudioSource GoldSound;
	public AudioSource CashRegisterSound;
	public AudioSource SetupSound;
	public AudioSource TikTakSound;

	public void PlayButtonSound()
	{
		ButtonSound.Play();
	}

	public void PlayCashSound(float time)
	{
		PlayFor(CashSound, time);
	}

	public void PlayGoldSound(float time)
	{
		PlayFor(GoldSound, time);
	}

	public void PlayCashRegisterSound()
	{
		CashRegisterSound.Play();
	}

	public void PlaySetupSound()
	{
		SetupSound.Play();
	}

	public void PlayLoopedTikTakSound(bool play, float volume)
	{
		TikTakSound.volume = volume;
		if (play && !TikTakSound.isPlaying)
		{
			TikTakSound.loop = true;
			TikTakSound.Play();
		}
		else if (!play)
		{
			TikTakSound.Stop();
		}
	}

	private void PlayFor(AudioSource aSource, float aTime)
	{
		aSource.Play();
		new DelayedInvoke(this, aTime, aSource.Stop);
	}
}
