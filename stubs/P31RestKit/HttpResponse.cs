// Stand-in for the Prime31 REST kit: the response its requests hand back.
namespace P31RestKit
{
	public class HttpResponse
	{
		private readonly string _body;

		public HttpResponse(string body)
		{
			_body = body;
		}

		public string GetStringBody()
		{
			return _body;
		}
	}
}
