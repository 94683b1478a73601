/*
 * Coroutine host that shows the portal-opened congratulations dialog after a delay. The caller
 * passes a world position and a delay in seconds; when the wait ends the dialog prefab is
 * instantiated at that position and shown. The wait stops if this object is destroyed first.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("ZENLANIX/Controllers/Coroutine Controller")]
public class CoroutineController : Singleton<CoroutineController>
{
    public void showOpenPortalCongrDialog(Vector3 position, float delay)
    {
        base.StartCoroutine(this.showOpenPortalCongrDialogCor(position, delay));
    }

    private IEnumerator showOpenPortalCongrDialogCor(Vector3 position, float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject dialogPrefab = PrefabsHolder.getOpenPortalCongratulationsPrefab();
        GameObject dialog = (GameObject)UnityEngine.Object.Instantiate(dialogPrefab, position, Quaternion.identity);
        dialog.GetComponent<OpenPortalCongratulationsDialog>().show();
    }
}
