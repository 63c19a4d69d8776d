// Stand-in for the Facebook SDK: a user as its calls return them.
public class FacebookFriend
{
	public string Id { get; private set; }
	public string Name { get; private set; }
	public bool Installed { get; private set; }

	public FacebookFriend(string id, string name, bool installed)
	{
		Id = id;
		Name = name;
		Installed = installed;
	}
}
