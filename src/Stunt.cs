/// <summary>
/// A stunt the bike did, worth the stars the Stunts table gives it. A landing ends a jump: its
/// stars multiply those of the stunts before it.
/// </summary>
public class Stunt
{
	public StuntID StuntID { get; private set; }
	public float Stars { get; private set; }
	public bool IsLanding { get; private set; }

	public Stunt(StuntID stuntID)
	{
		StuntID = stuntID;
		Stars = Database.StuntsDB.GetStars(stuntID);
		IsLanding = Database.StuntsDB.IsLanding(stuntID);
	}
}
