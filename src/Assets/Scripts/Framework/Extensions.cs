/*
 * Extension helpers for Unity components, transforms, sprites and string collections: get-or-add
 * accessors that make sure an Animation or TapReceiver exists on the GameObject, comma and line
 * joiners for lists and dictionaries, a fit-within-size routine for SpriteBase, and shorthand
 * setters for local position and scale.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
    /// <summary>
    /// Returns the existing Animation or adds one, so callers get a component either way; Unity's
    /// overloaded bool test also treats a destroyed component as absent.
    /// </summary>
    public static Animation SafeAnimation(this Component c)
    {
        Animation anim = c.GetComponent<Animation>();
        if(!anim){
            anim = c.gameObject.AddComponent<Animation>();
        }

        return anim;
    }
    
    public static TapReceiver SafeTapReceiver(this Component c)
    {
        TapReceiver tapReceiver = c.GetComponent<TapReceiver>();
        if(!tapReceiver){
            tapReceiver = c.gameObject.AddComponent<TapReceiver>();
        }

        return tapReceiver;
    }
    
    /// <summary>
    /// Same get-or-add as SafeTapReceiver, then installs the handler on that receiver.
    /// </summary>
    public static void SetTapAction(this Component c, TapAction pTapAction)
    {
        TapReceiver tapReceiver = c.GetComponent<TapReceiver>();
        if(!tapReceiver){
            tapReceiver = c.gameObject.AddComponent<TapReceiver>();
        }
        tapReceiver.SetTapHandler(pTapAction);
    }
    
    /// <summary>
    /// Joins with commas and no trailing comma: ["a","b","c"] gives "a,b,c", and an empty list
    /// gives an empty string.
    /// </summary>
    public static string ConvertToString(this List<string> lst) {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        for(int i = 0; i < lst.Count; i++) {
            if(i != lst.Count - 1) {
                sb.Append(lst[i] + ",");
            }
            else {
                sb.Append(lst[i]);
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// One "key = value" line per pair in dictionary enumeration order, each ending with a newline,
    /// including the last.
    /// </summary>
    public static string ConvertToString(this Dictionary<string, string> dict) {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach(KeyValuePair<string,string> pair in dict) {
            sb.AppendLine(pair.Key + " = " + pair.Value);
        }

        return sb.ToString();
    }
    
    public static void setMaxSize(this SpriteBase sb, float maxSize){
        // Fits the sprite inside a maxSize square keeping its aspect: width 200, height 100,
        // maxSize 50 gives ratio 2 and size 50 × 25, while width 100, height 200 gives 25 × 50.
        float ratio = sb.width/sb.height;
        if(ratio >= 1){
            sb.SetSize(maxSize, maxSize/ratio);
        }else{
            sb.SetSize(maxSize * ratio,maxSize);
        }
    }
    
    /// <summary>
    /// Same output as ConvertToString for lists: a comma is appended after each item and the final
    /// one is cut, so ["a","b"] becomes "a,b," and then "a,b".
    /// </summary>
    public static string asString(this List<string> list){
        string ret = string.Empty;
        foreach(string s in list){
            ret += s + ",";
        }
        if(ret.Length > 0){
            ret = ret.Substring(0, ret.Length - 1);
        }
        return ret;
    }
    
    public static void setLocalPosition(this Transform t, float x, float y, float z){
        t.localPosition = new Vector3(x, y, z);
    }
    
    public static void setLocalScale(this Transform t, float x, float y, float z){
        t.localScale = new Vector3(x, y, z);
    }
}
