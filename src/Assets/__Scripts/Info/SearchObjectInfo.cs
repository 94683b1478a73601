/*
 * Immutable record of one searchable object: its id, its shadow prefab id, and a text key that
 * getTextLoc passes through Localizator to get display text.
 */
using UnityEngine;

public class SearchObjectInfo {
  private string mObjectId;
  private string mShadowId;
  private string mText;

  public SearchObjectInfo(string pObjectId, string pShadowId, string pText) {
    mObjectId = pObjectId;
    mShadowId = pShadowId;
    mText     = pText;
  }

  public string ObjectId {
    get {
      return mObjectId;
    }
  }

  public string ShadowId {
    get {
      return mShadowId;
    }
  }

  public string getTextLoc() {
    return Localizator.getText(Text);
  }

  private string Text {
    get {
      return mText;
    }
  }
}
