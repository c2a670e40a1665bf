/*
 * Merges the meshes of this object and all its children into one new mesh on its own MeshFilter,
 * run from the Merge context menu, and deactivates the source objects. The transform is detached
 * and moved to the origin for the merge, then its parent, local position and scale are restored
 * and its local rotation is set to identity.
 */
using UnityEngine;

/// <summary>
/// ( For Better Performance !!!!!!!!!!!)
///  To combine the obstacles
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class MeshCombiner : MonoBehaviour
{
    [ContextMenu("Merge")]
    public void Merge()
    {
        Vector3 scale = transform.localScale;
        Vector3 position = transform.localPosition;
        Transform parent = transform.parent;

        // Unparenting and zeroing the position makes each localToWorldMatrix below place its mesh
        // relative to this object's origin.
        transform.parent = null;
        transform.position = Vector3.zero;

        var filters = GetComponentsInChildren<MeshFilter>();
        var combine = new CombineInstance[filters.Length];

        for (int i = 0; i < filters.Length; i++)
        {
            combine[i].mesh = filters[i].sharedMesh;
            combine[i].transform = filters[i].transform.localToWorldMatrix;
            filters[i].gameObject.SetActive(false);
        }

        GetComponent<MeshFilter>().mesh = new Mesh();
        GetComponent<MeshFilter>().mesh.CombineMeshes(combine, true, true);
        // GetComponentsInChildren also returns this object's own filter, so the loop deactivated
        // this object; reactivating it shows the combined mesh.
        gameObject.SetActive(true);

        transform.parent = parent;
        transform.localPosition = position;
        transform.localScale = scale;
        transform.localRotation = Quaternion.identity;
    }
}
