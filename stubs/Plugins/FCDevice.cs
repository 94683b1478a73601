// Stand-in for the native device plugin's device constants, matching FCBinding.GetDeviceType (1 iPhone, 2 iPad, 5 Android).
public static class FCDevice
{
	public const int IPhone3GS = 1;
	public const int IPad = 2;
	public const int IPodTouchFifthGen = 5;
}
