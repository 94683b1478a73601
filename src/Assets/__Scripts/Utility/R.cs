/*
 * Holds a static cache of search-object descriptions, read once from the XML resource
 * ObjectData/search_objects. LoadResources must run before the list or the lookup is used: until
 * then the list is null, and GetSearchObjectInfo would fail on its Count.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public static class R {
  private static bool mResourcesLoaded;
  
  private static List <SearchObjectInfo> mSearchObjectInfoList = null;
  
  public static void LoadResources() {
    // The flag is set before reading, so a later call does not retry even if parsing threw.
    if (!mResourcesLoaded) {
      mResourcesLoaded = true;

      ReadSearchObjectInfo();
    }
  }

  public static List <SearchObjectInfo> SearchObjectInfoList {
    get {
      return mSearchObjectInfoList;
    }
  }

  /// <summary>
  /// A linear scan: with duplicate ids the first match wins, and an unknown id returns null.
  /// </summary>
  public static SearchObjectInfo GetSearchObjectInfo(string pId) {
    for (int i = 0; i < mSearchObjectInfoList.Count; i++) {
      if (mSearchObjectInfoList[i].ObjectId == pId) {
        return mSearchObjectInfoList[i];
      }
    }
      
    return null;
  }
  
  private static void ReadSearchObjectInfo() {
    mSearchObjectInfoList = new List <SearchObjectInfo>();
    
    TextAsset textAsset = Resources.Load("ObjectData/search_objects", typeof(TextAsset)) as TextAsset;
    
    // A missing asset leaves an empty list rather than null.
    if (textAsset) {
      XmlDocument doc = new XmlDocument();
      // With no resolver, the parser does not fetch external resources such as DTDs referenced by
      // the XML.
      doc.XmlResolver = null;
      doc.LoadXml(textAsset.text);
      
      // Only object elements directly under a top-level search_objects element are read. Each
      // needs id, shadow_prefab_id and text attributes; a missing one makes the indexer return
      // null and the Value access throw.
      foreach(XmlNode node in doc.ChildNodes) {
        if (node.Name == "search_objects") {
          foreach(XmlNode objectNode in node.ChildNodes) {
            if (objectNode.Name == "object") {
              string id         = objectNode.Attributes["id"].Value;
              string shadow_id  = objectNode.Attributes["shadow_prefab_id"].Value;
              string text       = objectNode.Attributes["text"].Value;

              SearchObjectInfo aSearchObjectInfo = new SearchObjectInfo(id, shadow_id, text);
              mSearchObjectInfoList.Add(aSearchObjectInfo);
            }
          }
        }
      }
    }
  }
}
