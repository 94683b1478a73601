using UnityEngine;

[AddComponentMenu("FC/Handlers/StoreKitEventsHandler")]
public class StoreKitEventsHandler : MonoBehaviour
{	
}
