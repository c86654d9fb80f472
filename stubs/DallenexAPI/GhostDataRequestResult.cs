// Stand-in for the Dallenex online service SDK's answer with recorded runs (no server).
using System.Collections.Generic;

namespace DallenexAPI
{
	public class GhostDataRequestResult
	{
		public List<GhostData> ghosts = new List<GhostData>();
	}
}
