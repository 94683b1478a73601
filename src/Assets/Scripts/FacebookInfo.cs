/*
 * Holds a friend's Facebook id and display name. Equality and the hash code use only the id, so
 * Distinct and hashed lookups treat two entries with the same id as one, whatever their names.
 */
using System;
using UnityEngine;

/**
 * Helper class for displaying info about facebook
 * friend.
 */
public class FacebookInfo : IEquatable<FacebookInfo>
{
	private string fb_id = null;
	private string name = null;

	public FacebookInfo(string fb_id, string name)
	{
		this.fb_id = fb_id;
		this.name = name;
	}

	public string getFbId()
	{
		return fb_id;
	}

	public string getName()
	{
		return name;
	}
	
	public bool Equals(FacebookInfo other)
	{
		if (object.ReferenceEquals(other, null)) {
			return false;
		}

		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		return fb_id == other.fb_id;
	}

	public override int GetHashCode()
	{
		int hashProductName = fb_id == null ? 0 : fb_id.GetHashCode();
		
		return hashProductName;
	}
}
