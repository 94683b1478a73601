using UnityEngine;

/// <summary>
/// Special class, that used at plugin for check internet connection in device.
/// </summary>
public class Reachabilty : MonoBehaviour {

    /// <summary>
    /// The bodies are empty. Renaming a method would leave messages sent by that name with no
    /// receiver.
    /// </summary>
    public void NotReachable(string s) {
    }

    public void Reachable(string s) {
    }
    
    public void HostNotReachable(string s) {
    }
    
    public void HostReachable(string s) {
    }
}
