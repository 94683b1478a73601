/*
 * Broadcasts silver and gold balance changes by calling the matching handler method on every
 * handler object the lookup returns, passing the old count, new count and difference.
 */
using UnityEngine;

public class MessageSender
{
    public MessageSender()
    {
    }

    public static void sendSilverChangedMessage(int oldCount, int newCount, int diff)
    {
        PlayerSilverChangedHandler[] handlers = U.FindObjectsOfType<PlayerSilverChangedHandler>();
        for (int i = 0; i < handlers.Length; ++i)
        {
            handlers[i].OnPlayerSilverChanged(oldCount, newCount, diff);
        }
    }

    public static void sendGoldChangedMessage(int oldCount, int newCount, int diff)
    {
        PlayerGoldChangedHandler[] handlers = U.FindObjectsOfType<PlayerGoldChangedHandler>();
        for (int i = 0; i < handlers.Length; ++i)
        {
            handlers[i].OnPlayerGoldChanged(oldCount, newCount, diff);
        }
    }
}
