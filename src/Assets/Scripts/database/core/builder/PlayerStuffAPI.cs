/*
 * Static front over GS.Player's stuff item manager for item counts, adding items, removing stuff
 * objects and listing items.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStuffAPI
{

  public PlayerStuffAPI ()
  {
  }

  public static int getItemCount( string id)
  {
	  return GS.Player.getStuffItemManager().getItemCount(id);
  }

  public static void addItem(string id, int count)
  {
	  GS.Player.getStuffItemManager().addItem(id, count);
  }


    public static void removeStuffObjects()
    {
        GS.Player.getStuffItemManager().removeStuffObjects();    
    }


    public static List<Framework.PlayerStuffItem> getItems()
    {
		// Only this method checks for a missing player, returning null instead of a list.
		if(GS.Player == null)
		{
			return null;
		}

        return GS.Player.getStuffItemManager().getItems();
    }
}
