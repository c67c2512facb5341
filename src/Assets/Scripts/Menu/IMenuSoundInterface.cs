/// <summary>The menu sounds the UI plays (SoundController is the one that plays them).</summary>
public interface IMenuSoundInterface
{
	void PlayButtonSound();
	void PlayCashSound(float time);
	void PlayGoldSound(float time);
	void PlayCashRegisterSound();
	void PlaySetupSound();
	void PlayLoopedTikTakSound(bool play, float volume);
}
