/// <summary>
/// Adds no members of its own to AbstractLoader.
/// </summary>
public class LevelsLoader : AbstractLoader
{
}
