/*
 * Keeps a static registry of effect keys by collection id: building an instance registers it,
 * replacing any earlier entry for that id, and lookups trim the id and give null when nothing is
 * registered.
 */
using System.Collections.Generic;

public class CollectionEffectsInfo
{
	private	static Dictionary<string, CollectionEffectsInfo> mInfos = new Dictionary<string, CollectionEffectsInfo>();

	private	List<string> mEffects;

	public CollectionEffectsInfo(string collectionId, List<string> effects)
	{
		mEffects = effects;
		mInfos[collectionId] = this;
	}

	public static CollectionEffectsInfo GetCollectionInfo(string collectionId)
	{
		CollectionEffectsInfo info;
		mInfos.TryGetValue(collectionId.Trim(), out info);
		return info;
	}

	public string GetFormattedInfoString()
	{
		string result = string.Empty;
		foreach (string effect in mEffects)
		{
			result += Localizator.getText(effect) + "\n";
		}
		return result.TrimEnd('\n');
	}
}
