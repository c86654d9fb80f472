// Stand-in for the Dallenex online service SDK's client (no server): signs in one local user and answers each request at once from an in-memory store.
using System.Collections.Generic;
using UnityEngine;

namespace DallenexAPI
{
	public delegate void RequestCallback<TReq, TRes>(TReq request, TRes result, RequestState state);

	public class DallenexClientAPI
	{
		public static DallenexClientAPI instance;

		public UserManager userManager = new UserManager();
		public bool isLoggedIn;

		// The service's store: every saved run (world and PvP alike), and every request handled, in order.
		public List<GhostData> ghosts = new List<GhostData>();
		public List<object> requests = new List<object>();

		public static void Init(string projectId, string instanceId, string key)
		{
			EngineHost.Print("Dallenex: Init " + projectId + " " + instanceId);
			instance = new DallenexClientAPI();
			DallenexUser user = new DallenexUser();
			user.id = 1;
			user.name = "Player";
			instance.userManager.localUser = user;
			instance.isLoggedIn = true;
		}

		// Host only: while holdAnswers is true, answers wait (as on a slow network) until AnswerHeld.
		public bool holdAnswers;
		private List<System.Action> held = new List<System.Action>();

		public void HandleRequest<TReq, TRes>(TReq request, RequestCallback<TReq, TRes> callback) where TRes : new()
		{
			requests.Add(request);
			System.Action answer = delegate
			{
				TRes result = new TRes();
				RequestState.Result outcome = Answer(request, result);
				EngineHost.Print("Dallenex: " + typeof(TReq).Name + " " + outcome);
				callback(request, result, new RequestState(outcome));
			};
			if (holdAnswers)
			{
				held.Add(answer);
			}
			else
			{
				answer();
			}
		}

		public void AnswerHeld()
		{
			List<System.Action> answers = held;
			held = new List<System.Action>();
			foreach (System.Action answer in answers)
			{
				answer();
			}
		}

		private RequestState.Result Answer(object request, object result)
		{
			if (request is GhostDataRequest)
			{
				List<GhostData> found = new List<GhostData>();
				foreach (int id in ((GhostDataRequest)request).ids)
				{
					GhostData ghostData = ghosts.Find(delegate(GhostData g) { return g.ghost.id == id; });
					if (ghostData == null)
					{
						return RequestState.Result.FAILED;
					}
					found.Add(ghostData);
				}
				((GhostDataRequestResult)result).ghosts.AddRange(found);
			}
			else if (request is SaveGhostRequest)
			{
				SaveRun(((SaveGhostRequest)request).json, ((SaveGhostRequest)request).score);
			}
			else if (request is SavePvPRequest)
			{
				SaveRun(((SavePvPRequest)request).json, ((SavePvPRequest)request).score);
			}
			else if (request is AddProgressRequest)
			{
				userManager.localUser.progress.exp += ((AddProgressRequest)request).exp;
			}
			return RequestState.Result.SUCCESS;
		}

		// A saved run gets the next free id; its score is its rating.
		private void SaveRun(string json, int score)
		{
			int id = 1;
			foreach (GhostData g in ghosts)
			{
				id = Mathf.Max(id, g.ghost.id + 1);
			}
			GhostData ghostData = new GhostData();
			ghostData.ghost = new Ghost();
			ghostData.ghost.id = id;
			ghostData.ghost.rating = score;
			ghostData.ghost.user = userManager.localUser;
			ghostData.data = json;
			ghosts.Add(ghostData);
		}
	}
}
