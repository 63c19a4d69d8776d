using System.Collections;

/// <summary>
/// Logs the device in to its cloud profile on the backend: at start, and again after each
/// sign-in, which links the new social id to the profile unless another profile holds it.
/// </summary>
public class BackendManager : AutoSingleton<BackendManager>
{
	protected override void OnAwake()
	{
		Login();
		base.OnAwake();
	}

	private void OnEnable()
	{
		GameFacebookManager.OnUserInfoLoaded += Login;
		GPGManager.authenticationSucceededEvent += OnGooglePlayAuthenticated;
	}

	private void OnDisable()
	{
		GameFacebookManager.OnUserInfoLoaded -= Login;
		GPGManager.authenticationSucceededEvent -= OnGooglePlayAuthenticated;
	}

	public bool ArePlayerCredentialsValid()
	{
		return !string.IsNullOrEmpty(AutoSingleton<BackendCredentialsManager>.Instance.GetCurrentCredentials().Rid);
	}

	/// <summary>
	/// What every cloud request carries: the device's profile and the player's signed-in ids.
	/// </summary>
	public Hashtable PlayerRequest()
	{
		Hashtable request = new Hashtable();
		request["Rid"] = AutoSingleton<BackendCredentialsManager>.Instance.GetCurrentCredentials().Rid;
		request["FacebookId"] = AutoSingleton<SocialManager>.Instance.GetFacebookID();
		request["GoogleId"] = AutoSingleton<SocialManager>.Instance.GetGooglePlayID();
		return request;
	}

	/// <summary>
	/// A device that the backend does not know (a first start, or a backend that lost its
	/// profiles) gets a new profile.
	/// </summary>
	public void Login()
	{
		string request = PlayerRequest().toJson();
		Hashtable answer = BackendServer.Instance.LoginProfile(request).hashtableFromJson();
		if (answer.ContainsKey("Error"))
		{
			answer = BackendServer.Instance.RegisterProfile(request).hashtableFromJson();
		}
		AutoSingleton<BackendCredentialsManager>.Instance.SetCurrentCredentials(Credentials.FromJsonData(answer));
	}

	private void OnGooglePlayAuthenticated(string playerId)
	{
		Login();
	}
}
