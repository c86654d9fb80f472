/*
 * Holds one pair of strings, a message and its content, and converts it to and from JSON.
 * ConvertToJSON writes both values under the keys "message" and "content", and PopulateFromJSON
 * reads the same two keys back through JSONWrapper.
 */
using DallenexAPI;
using UnityEngine;

namespace DallenexAPI
{
		public class JungleJoeGhostData : IJSONEncodable, IJSONEntity
		{
				public const string PIG = "p";
				public const string BIRD = "b";
				public const string VOODOO = "v";
				public const string HEART = "h";
				public const string HURT = "u";
				public const string DIED = "d";
				public const string SPEAR = "s";

				private string _message;
				private string _content;

				public string message
		{
			get
			{
				return _message;
			}
		}

				public string content
		{
			get
			{
				return _content;
			}
		}

				public JungleJoeGhostData ()
				{
				}

		public JungleJoeGhostData (string message, string content)
		{
			_message = message;
			_content = content;
		}

				public virtual string ConvertToJSON ()
				{
						// Each value is placed between quotes exactly as stored. For example,
						// message "u" and content "3" give {"message":"u", "content":"3"}.
						return "{\"message\":\"" + message + "\", \"content\":\"" + content + "\"}";
				}

				public virtual void PopulateFromJSON (JSONWrapper json)
				{
					json.Get ("message", ref _message);
					json.Get ("content", ref _content);
				}
		}
}
