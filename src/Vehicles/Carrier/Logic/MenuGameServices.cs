/*
 * Keeps the sign-in button label in step with the game service's authentication state and routes
 * the leaderboard, achievements and sign-in buttons to that service. Leaderboards and achievements
 * open only when signed in; otherwise they take the sign-in path.
 */
using UnityEngine;

public class MenuGameServices : MonoBehaviour 
{
	public Transform SoundController;
	public UILabel LogInLabel;
	
	private IMenuManager mMenuManagerInterface = null;	
	private IMenuSoundInterface mSound = null;
	
	private IMenuManager MenuManagerInterface
	{
		get 
		{
			if(mMenuManagerInterface == null) 
			{
				mMenuManagerInterface = GetComponent<IMenuManager>();
				return mMenuManagerInterface;
			}
			else
			{
				return mMenuManagerInterface;
			}
		}
	}

	private RtmInterface GameServiceInterface
	{
		get { return NetworkUtils.Rtm; }
	}

	private void PlayButtonSound()
	{
		if(mSound != null)
		{
			mSound.PlayButtonSound();
		}
	}

	private void Awake()
	{
	}
	// Use this for initialization
	void Start () 
	{
		// The handler is subscribed here and removed in OnDestroy, so the label follows
		// authentication results for the object's lifetime.
		GameServiceInterface.OnAuthenticatedEvent += OnAuthenticated;
		if(SoundController != null)
		{
			mSound = SoundController.GetComponent<IMenuSoundInterface>();
		}		
	}
	
	/// <summary>
	/// Unity calls OnEnable before Start, so this sets the label from the current state on first
	/// show and again on every re-enable.
	/// </summary>
	void OnEnable()
	{
		if(GameServiceInterface != null)
		{
			OnAuthenticated(GameServiceInterface.IsAuthenticated());
		}
	}
	
	void OnDestroy()
	{
		GameServiceInterface.OnAuthenticatedEvent -= OnAuthenticated;
	}
	
	private void OnAuthenticated(bool success)
	{
		if(success)
		{
			LogInLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.SignOut();
		}
		else
		{
			LogInLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.SignIn();
		}		
	}
	
	public void OnLeaderboardsButtonClicked() 
	{
		PlayButtonSound();
		
		if(!GameServiceInterface.IsAuthenticated())
		{
			OnLogInButtonClicked();
		}
		else
		{
			new DelayedInvoke(this, 0.3f, () =>
			{
				GameServiceInterface.ShowLeaderboardUI();
			});
		}
	}

	public void OnAchievementsButtonClicked() 
	{	
		PlayButtonSound();
		
		if(!GameServiceInterface.IsAuthenticated())
		{
			OnLogInButtonClicked();
		}
		else
		{
			new DelayedInvoke(this, 0.3f, () =>
			{
				GameServiceInterface.ShowAchievementsUI();
			});
		}
	}
	
	public void OnLogInButtonClicked() 
	{
		PlayButtonSound();
		
		if(GameServiceInterface.IsAuthenticated())
		{			
			DRAVATROSingletone<DRAVATROUtils>.Instance.Log("DRAVATROMenuGameServices SignOutProcess");
			GameServiceInterface.SignOut();
			DRAVATROSingletone<DRAVATROUtils>.Instance.Log("DRAVATROMenuGameServices SignOutProcess DONE");
			// Sign-out updates the label directly here, while the sign-in branch leaves the label
			// to the authentication event.
			OnAuthenticated(false);
		}
		else
		{
			// The service call is deferred through DelayedInvoke with a 0.3 delay, as in the other
			// two buttons.
			new DelayedInvoke(this, 0.3f, () =>
			{		
				GameServiceInterface.SignIn(null, false);
			});
		}

	}
}
