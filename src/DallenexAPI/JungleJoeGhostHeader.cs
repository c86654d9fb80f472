/*
 * Holds a run's character name and number together with nine integer statistics, such as the final
 * score, pigs hit and distance travelled. The class writes these eleven fields to a flat JSON
 * object and reads them back. ConvertToJSON and PopulateFromJSON use the same eleven keys, so a
 * new field has to be added to both methods to survive a round trip.
 */
using DallenexAPI;
using UnityEngine;

namespace DallenexAPI
{
		public class JungleJoeGhostHeader : IJSONEncodable, IJSONEntity
		{
				public string charName;
				public string charNumber;
				public int finalScore;
				public int pigsHit;
				public int dollsSpeared;
				public int extraLivesGained;
				public int birdBonus;
				public int timesWon;
				public int powerGrade;
				public int distanceTravelled;
				public int pigBonus;

				public JungleJoeGhostHeader ()
				{
				}

				public virtual string ConvertToJSON ()
				{
						// Every field is written as a quoted string, numbers included. For
						// example, finalScore 120 becomes "finalScore":"120". The key order does
						// not follow the order in which the fields are declared.
						return "{\"finalScore\":\"" + finalScore + "\", \"charName\":\"" + charName + "\", \"pigsHit\":\"" + pigsHit + "\", \"dollsSpeared\":\"" + dollsSpeared
								+ "\", \"extraLivesGained\":\"" + extraLivesGained + "\", \"birdBonus\":\"" + birdBonus + "\", \"timesWon\":\"" + timesWon
								+ "\", \"powerGrade\":\"" + powerGrade + "\", \"charNumber\":\"" + charNumber + "\", \"distanceTravelled\":\"" + distanceTravelled
								+ "\", \"pigBonus\":\"" + pigBonus + "\"}";
				}

				public virtual void PopulateFromJSON (JSONWrapper json)
				{
					// The keys are read one at a time by name, so their order in the incoming JSON
					// does not matter.
					json.Get ("finalScore", ref finalScore);
					json.Get ("charName", ref charName);
					json.Get ("pigsHit", ref pigsHit);
					json.Get ("dollsSpeared", ref dollsSpeared);
					json.Get ("extraLivesGained", ref extraLivesGained);
					json.Get ("birdBonus", ref birdBonus);
					json.Get ("timesWon", ref timesWon);
					json.Get ("powerGrade", ref powerGrade);
					json.Get ("charNumber", ref charNumber);
					json.Get ("distanceTravelled", ref distanceTravelled);
					json.Get ("pigBonus", ref pigBonus);
				}
		}
}
