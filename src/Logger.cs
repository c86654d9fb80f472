/*
 * Holds an empty Logger class with no members.
 */
namespace junglejoelogger
{
	public class Logger
	{
	}
}
