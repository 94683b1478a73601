/// <summary>
/// The finish loading callback method.
/// </summary>
public delegate void ResourcesParsedAction();
