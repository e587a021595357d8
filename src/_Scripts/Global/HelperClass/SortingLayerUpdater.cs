/*
 * Gives child sprites and skinned meshes a sorting order from a pivot's height, so that lower
 * objects draw over higher ones. The applied order is each renderer's Awake-time order plus the
 * pivot's y times -200, truncated to int. Static objects get it once in Start. Others recompute it
 * each Update while the pivot's x lies strictly inside the CameraFollow Min/Max range.
 */
using UnityEngine;
using System.Collections.Generic;

public class SortingLayerUpdater : MonoBehaviour
{

    /// <summary>
    /// Negative, so moving down raises the order: y = 1.25 gives -250, and y = -0.5 gives 100.
    /// </summary>
    private const int valueToAdd = -200;
    private const string LayerName = "Default";

    public bool isStatic = false;
    public Transform pivotPoint;
    public bool attachToPlayer;

    private int characterSortingOrder;

    /// <summary>
    /// Each dictionary maps a renderer to its sortingOrder at Awake. That value stays the base, so
    /// offsets never accumulate across frames.
    /// </summary>
    private Dictionary<Renderer, int> spriteSortingOrder = new Dictionary<Renderer, int>();
    private Dictionary<Renderer, int> StaticspriteSortingOrder = new Dictionary<Renderer, int>();
    private SpriteRenderer[] spriteList;
    private SkinnedMeshRenderer[] meshes;

    private KeyValuePair<Renderer, int>[]
    spriteValues;

    private CameraFollow cameraFollow;

    /// <summary>
    /// Sprites are collected only from the Default layer, skinned meshes from any layer, and
    /// inactive children are included. Each renderer goes into the static or the dynamic dictionary
    /// according to isStatic at this moment.
    /// </summary>
    void Awake()
    {
        cameraFollow = FindObjectOfType<CameraFollow>();

        spriteList = GetComponentsInChildren<SpriteRenderer>(true);
        meshes = GetComponentsInChildren<SkinnedMeshRenderer>(true);

        //Adding Sprites to Dictionary     
        if (isStatic)
        {
            for (int i = 0; i < spriteList.Length; i++)
            {
                if (spriteList[i].sortingLayerName == LayerName)
                {
                    AddSpriteAtDictioanry(StaticspriteSortingOrder, spriteList[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < spriteList.Length; i++)
            {
                if (spriteList[i].sortingLayerName == LayerName)
                {
                    AddSpriteAtDictioanry(spriteSortingOrder, spriteList[i]);
                }
            }
        }

        //Addign Mesh to Dictionary
        if (isStatic)
        {
            for (int i = 0; i < meshes.Length; i++)
            {
                AddMeshAtDictionary(StaticspriteSortingOrder, meshes[i]);
            }
        }
        else
        {
            for (int i = 0; i < meshes.Length; i++)
            {
                AddMeshAtDictionary(spriteSortingOrder, meshes[i]);
            }
        }

        //Adding Values to Array
        spriteValues = new KeyValuePair<Renderer, int>[spriteSortingOrder.Count];

        // spriteValues is a one-time copy of the dynamic dictionary, indexed each frame. Renderers
        // added after Awake are never updated, and in static mode the array stays empty.
        int index = 0;
        foreach (KeyValuePair<Renderer, int> kvp in spriteSortingOrder)
        {
            spriteValues[index] = kvp;
            index++;
        }
    }

    private void Start()
    {
        if (isStatic)
        {
            if (pivotPoint != null)
            {
                UpdateStaticSortingLayer();
            }
        }
    }

    void Update()
    {
        if (attachToPlayer)
        {
            if (pivotPoint == null)
            {
                // The pivot is looked up by the Player tag each frame until one is found, so a
                // Player-tagged object must exist by then.
                pivotPoint = GameObject.FindGameObjectWithTag("Player").transform;
            }
        }


        if (!isStatic && pivotPoint != null)
        {
            // Outside the camera's x range, renderers keep their last order.
            if (pivotPoint.position.x > cameraFollow.Min.x && pivotPoint.position.x < cameraFollow.Max.x)
            {
                UpdateSortingLayer();
            }
        }
    }

    private void AddMeshAtDictionary(Dictionary<Renderer, int> dictionary, SkinnedMeshRenderer mesh)
    {
        dictionary.Add(mesh, mesh.sortingOrder);
    }

    private void AddSpriteAtDictioanry(Dictionary<Renderer, int> dictionary, SpriteRenderer sRenderer)
    {
        dictionary.Add(sRenderer, sRenderer.sortingOrder);
    }

    private void UpdateSortingLayer()
    {
        this.characterSortingOrder = (int)(pivotPoint.position.y * valueToAdd);

        for (int i = 0; i < spriteValues.Length; i++)
        {
            KeyValuePair<Renderer, int> item = spriteValues[i];

            if (!item.Key.enabled)
                continue;

            int newSortingOrder = item.Value + characterSortingOrder;
            // Disabled renderers were skipped above, and writes happen only on change. For
            // example, a base of 3 at y = 1.25 is set to -247 once.
            if (item.Key.sortingOrder != newSortingOrder)
            {
                item.Key.sortingOrder = item.Value + characterSortingOrder;
            }
        }
    }

    private void UpdateStaticSortingLayer()
    {
        this.characterSortingOrder = (int)(pivotPoint.position.y * valueToAdd);

        foreach (KeyValuePair<Renderer, int> kvp in StaticspriteSortingOrder)
        {
            kvp.Key.sortingOrder = kvp.Value + characterSortingOrder;
        }
    }
}
