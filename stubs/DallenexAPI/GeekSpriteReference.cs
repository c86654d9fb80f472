// Stand-in for the Dallenex online service SDK's sprite reference (no overlay UI): a sprite named within a collection.
public class GeekSpriteReference
{
	public string spriteName;

	public GeekSpriteReference(string collectionName, string spriteName)
	{
		this.spriteName = spriteName;
	}
}
