// Stand-in for the SimpleJSON library: src only names its namespace and uses nothing of it.
namespace SimpleJSON
{
}
