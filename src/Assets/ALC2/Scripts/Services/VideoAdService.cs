/*
 * Parameterless callback signature raised when a video ad is closed.
 */
using UnityEngine;

public delegate void VideoAdClosedEventAction();
