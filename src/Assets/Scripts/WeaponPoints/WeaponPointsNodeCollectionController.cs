/*
 * Sets up the weapon-point node screen, gathering sibling components and child nodes in Awake. In
 * Start it loads saved progress into nodes, decorates nodes and progress bars, invalidates and
 * saves the tree, fades in the view and shows the points counter. Node unlocks fan out to the
 * scroll, canvas and camera controllers.
 */
using UnityEngine;

public class WeaponPointsNodeCollectionController : MonoBehaviour
{
	public WeaponPointCanvasController canvasController;
	WeaponPointsNodeCollectionRenderer collectionRenderer;
	ScrollController scrollController;
	WeaponPointsCameraController cameraController;
	WeaponPointNodeRoot Root;
	WeaponPointNode[] Nodes;

	void Awake()
	{
		canvasController = GetComponent< WeaponPointCanvasController >();
        cameraController = GetComponent< WeaponPointsCameraController >();
        scrollController = GetComponent< ScrollController >();
        collectionRenderer = GetComponent< WeaponPointsNodeCollectionRenderer >();
		Nodes = GetComponentsInChildren< WeaponPointNode >();
		Root = FindObjectOfType< WeaponPointNodeRoot >();
	}

	void Start()
	{
        
		// Load runs first so that the Save inside each Invalidate writes the loaded user data
		// back.
		Load();

		GetComponent< WeaponPointsNodesDecorator >().Init();
		GetComponent< WeaponPointsProgressDecorator >().Init();

		Root.Invalidate();
        collectionRenderer.Init();
		
		WeaponPointsSystem.Show();
    }

	public void OnExit()
	{
		WeaponPointsSystem.Hide();
		LoadingManager.LoadScene( "Main Menu" );
	}

	public void NodeUnlocked( WeaponPointNode node )
    {
        
		scrollController.NodeUnlocked( node );
        canvasController.NodeUnlocked( node );
        cameraController.NodeUnlocked( node );

    }

    public void Load()
    {
        
		foreach( WeaponPointUserData data in PrefabMonoSingleton< GameManager >.Instance.beastsLoader.GetBeastsProgress() )
        {
            
			// Matches progress entries to nodes by GameObject name anywhere in the scene; entries
			// with no such object are skipped.
			GameObject nodeGO = GameObject.Find( data.Name );
			if( nodeGO == null )
			{
				continue;
			}

			WeaponPointNode node = nodeGO.GetComponent< WeaponPointNode >();
            node.UserData = data;

        }
        
    }

    public void Save()
    {

        PrefabMonoSingleton< GameManager >.Instance.beastsLoader.Save( Nodes );

    }

}
