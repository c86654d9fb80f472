// Stand-in for the Dallenex online service SDK's request saving a recorded run as a world challenge (no server).
namespace DallenexAPI
{
	public class SaveGhostRequest
	{
		public string json;
		public int score;

		public SaveGhostRequest(string json, int score)
		{
			this.json = json;
			this.score = score;
		}
	}
}
