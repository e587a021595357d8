/*
 * Copies the inspector's sorting layer name and order onto this MeshRenderer once in Awake, which
 * also runs in edit mode. Later field changes apply only on the next Awake.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer))]
public class SetMeshRendererSortingLayer : MonoBehaviour
{
    public string _sortingLayerName;
    public int _sortingOrderValue;
    private MeshRenderer _meshRenderer;
    private void Awake()
    {
        _meshRenderer = GetComponent<MeshRenderer>();

        if (_meshRenderer == null)
            return;

        _meshRenderer.sortingLayerID = SortingLayer.NameToID(_sortingLayerName);
        _meshRenderer.sortingOrder = _sortingOrderValue;
    }
}
