/*
 * Moves and zooms the main orthographic camera between its starting view and a target transform
 * using tweens. The scroll controller on the same object stays locked while zoomed in: ZoomTo
 * locks scrolling, and only ZoomOut's completion unlocks it.
 */
using UnityEngine;

public class WeaponPointsCameraController : MonoBehaviour
{

    Camera cam;

    public float speedPan = 1;
	public float speedzoom = 1;
	float defSize;
    Vector3 defPos;

    void Start()
	{
        
        cam = Camera.main;

        // Captured once as the view ZoomOut returns to.
        defSize = cam.orthographicSize;
        defPos = cam.transform.position;

		index = 0;

	}


    public void NodeUnlocked( WeaponPointNode node )
    {
        ZoomTo( node.transform );
    }

    public void ZoomTo( Transform t )
    {

		GetComponent< ScrollController >().Locked = true;
        Vector3 p = t.position;
        p.z = cam.transform.position.z;

		LeanTween.move( cam.gameObject, p, speedPan ).setEase( LeanTweenType.easeInOutQuad );
		
		// Zooms to 30% of the default size: a default of 10 ends at 3.
		LeanTween.value( gameObject, cam.orthographicSize, defSize * .3f, speedzoom ).
				          setOnUpdate( ( float val ) =>
					       {
								cam.orthographicSize = val;
		               }).setEase( LeanTweenType.easeInOutQuad );

    }

	public void ZoomOut( )
	{

        LeanTween.move( cam.gameObject, defPos, speedPan ).setEase( LeanTweenType.easeInOutQuad );
        LeanTween.value( gameObject, cam.orthographicSize, defSize, speedzoom ).
                          setOnUpdate( ( float val ) =>
                           {
							cam.orthographicSize = val;
				   }).setEase( LeanTweenType.easeInOutQuad ).setOnComplete( OnZoomOutComplete );

	}

	void OnZoomOutComplete( )
	{
		GetComponent< ScrollController >().Locked = false;
	}

	int index = 0;
    void TestZoom()
	{

		// Wraps to the first node after the last; needs at least one node in the scene.
		if( index == FindObjectsOfType< WeaponPointNode >().Length )
		{
			index = 0;
		}
		
        WeaponPointNode node = FindObjectsOfType< WeaponPointNode >()[ index++ ];
        ZoomTo( node.transform );
		node.Unlock();
	}

}
