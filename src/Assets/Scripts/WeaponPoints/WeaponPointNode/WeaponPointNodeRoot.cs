/*
 * Links the node tree to the scene's collection renderer and controller, both found in Awake.
 * Invalidate sends OnInvalidate to its parent and every descendant, then saves all node data;
 * ShowInfo forwards a node to the renderer's info display.
 */
using UnityEngine;

public class WeaponPointNodeRoot : MonoBehaviour
{

    public bool IsLoaded = false;

    public WeaponPointsNodeCollectionRenderer NodeCollectionRenderer;

    public WeaponPointsNodeCollectionController NodeCollectionController;

    void Awake()
	{

		NodeCollectionRenderer = FindObjectOfType<WeaponPointsNodeCollectionRenderer>();
		NodeCollectionController = FindObjectOfType<WeaponPointsNodeCollectionController>();

	}

	public void Invalidate()
	{

		transform.parent.BroadcastMessage("OnInvalidate");

		NodeCollectionController.Save();

	}

	public void ShowInfo( WeaponPointNode weaponPointNode )
	{

		NodeCollectionRenderer.ShowInfo( weaponPointNode );

	}

}
