// Stand-in for the Prime31 REST kit: the response its requests hand back.
namespace P31RestKit
{
	public class HttpResponse
	{
	}
}
