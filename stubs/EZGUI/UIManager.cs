// Stand-in for EZGUI's UIManager (a scene component the game only checks for).
using UnityEngine;

public class UIManager : MonoBehaviour
{
}
