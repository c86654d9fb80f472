// Stand-in for the Dallenex online service SDK's request saving a run against another user (no server).
namespace DallenexAPI
{
	public class SavePvPRequest
	{
		public string json;
		public int score;
		public int userId;

		public SavePvPRequest(string json, int score, int userId)
		{
			this.json = json;
			this.score = score;
			this.userId = userId;
		}
	}
}
