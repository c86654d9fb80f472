// Stand-in for the Dallenex online service SDK's request outcome (no server).
namespace DallenexAPI
{
	public class RequestState
	{
		public enum Result { SUCCESS, FAILED }

		public Result result;

		public RequestState(Result result)
		{
			this.result = result;
		}
	}
}
