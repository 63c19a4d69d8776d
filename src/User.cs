/// <summary>
/// A player as a social platform knows them: the friends lists are made of these.
/// </summary>
public class User
{
	public string _id;
	public string _alias;
	public string _displayName;
	public bool _hasApp;
	public bool _isGameCenterUser;

	public User(string id, string alias, string displayName, bool hasApp)
	{
		_id = id;
		_alias = alias;
		_displayName = displayName;
		_hasApp = hasApp;
	}
}
