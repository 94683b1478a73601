/// <summary>
/// Four window modes, numbered 0 to 3, from Common to HaveLevelAndBuying.
/// </summary>
public enum EnterRoomWindowMode
{
    Common = 0,
    DontHaveLevelAndNotBuying = 1,
    DontHaveLevelAndBuying = 2,
    HaveLevelAndBuying = 3
}
