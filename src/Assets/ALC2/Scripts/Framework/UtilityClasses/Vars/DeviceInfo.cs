/*
 * Callback signature that receives a device MAC address as a string.
 */
using System.Security.Cryptography;

public delegate void MacAddressReceivedAction(string pMacAddress);
