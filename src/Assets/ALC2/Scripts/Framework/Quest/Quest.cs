
/*
 * Quest kinds; values run from 0 for search to 5 for open_portal, in declaration order.
 */
namespace Framework
{
    public enum QuestType
    {
        search=0,
        charge,
        open_room,
        kill_mob,
        generic,
        open_portal
    }
}
