/*
 * Callback for a featured app loading, passing untyped key-value data in a Hashtable.
 */
using System.Collections;
using UnityEngine;

public delegate void FeaturedAppDidLoadEventAction(Hashtable obj);
