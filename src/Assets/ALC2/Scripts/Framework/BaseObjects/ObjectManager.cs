/// <summary>
/// Object camera types for the main room. Either we use the general camera or we want to switch to the built in camera.
/// </summary>
public enum ObjectCameraType
{
	PinchCamera,		//The built-in camera
	/// <summary>
	/// Default is the second member, so default(ObjectCameraType) is PinchCamera, not Default.
	/// </summary>
	Default				//The default game camera
}
