// Stand-in for a publisher's package that LevelSelection names in a using line; nothing of it is used.
// A namespace reaches another assembly only through a type in it, hence the empty class.
namespace GarlerexGames
{
	internal static class Package
	{
	}
}
