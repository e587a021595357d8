/*
 * Animates weapon-point icons as copies of one template image. AnimateCreditFrom pops copies out
 * at a position and flies them into the template's spot, and AnimateAwardTo flies them from the
 * template to a position. Each copy that arrives or leaves tells the system renderer to step its
 * displayed count by one and is then destroyed, so the label counts along with the icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPointsAwardAnimation : MonoBehaviour
{
	public Image WeaponPointImage;
	public WeaponPointsSystemRenderer weaponPointsSystemRenderer;
	Vector3 DefPos;

	int points;
	Vector3 pos;
	public void AnimateCreditFrom( int points, Vector3 pos, float delay )
	{

		this.points = points;
		this.pos = pos;
		DoAnimateFrom();

	}

	void DoAnimateFrom()
	{

		// Spreads the flight starts over one second: 4 points gives delays .25, .5, .75 and 1.0.
		// With 0 points the loop never runs.
		float dur = 1f / points;
		for ( int i = 0; i < points; i++ )
		{

			Image instance = Instantiate( WeaponPointImage );
			instance.transform.SetParent( WeaponPointImage.transform.parent );
			instance.transform.position = pos;
			Vector2 rndCircle = Random.insideUnitCircle * 100;

			Vector3 endPos = pos + new Vector3( rndCircle.x, rndCircle.y );

			instance.GetComponent< CanvasRenderer >().SetAlpha( 0 );
			instance.transform.localScale = new Vector3( 0, 0, 0 );

			instance.CrossFadeAlpha( 1, 1, true );
			LeanTween.scale( instance.gameObject, new Vector3( 1, 1, 1 ), 3.25f ).setEase( LeanTweenType.easeOutElastic );
			LeanTween.move( instance.gameObject, endPos, 1.25f ).setEase( LeanTweenType.easeOutElastic );


			// Four points: start, two random control points near the counter image, end.
			LTBezierPath path = new LTBezierPath( new Vector3[]{ 
				endPos, 
				RandomPointNearImage(), 
				RandomPointNearImage(), 
				WeaponPointImage.transform.position
				} );

			LeanTween.move( instance.gameObject, path.pts, 1f ).setDelay( .25f + dur * i ).setEase( LeanTweenType.easeInOutQuad ).setOnComplete( OnFromComplete ).setOnCompleteParam( instance );


		}

	}

	void OnFromComplete( object i )
	{
		weaponPointsSystemRenderer.PointAnimatedIn();
		Destroy( ( Image )i );
	}

	Vector3 RandomPointNearImage( )
	{

		Vector3 p = WeaponPointImage.transform.position;
		// Random.Range with ints excludes the maximum, so offsets run from -100 to 99.
		p.x += Random.Range( -100, 100 );
		p.y += Random.Range( -100, 100 );

		return p;
	}

	public void AnimateAwardTo( int points, Vector3 pos )
	{
		
		// Starts are spread over two seconds, e.g. 4 points start at 0, .5, 1 and 1.5 s.
		float dur = 2f / points;
		for ( int i = 0; i < points; i++ )
		{

			Image instance = Instantiate( WeaponPointImage );
			instance.transform.SetParent( WeaponPointImage.transform.parent );
			instance.transform.position = pos;
			instance.transform.localScale = new Vector3( 1, 1, 1 );

			LTBezierPath path = new LTBezierPath( new Vector3[]{ 
				WeaponPointImage.transform.position, 
				RandomPointNearImage(), 
				RandomPointNearImage(), 
				pos
			} );

			LeanTween.move( instance.gameObject, path.pts, 1f ).setDelay(  dur * i ).setEase( LeanTweenType.easeInOutQuad );

			// Every copy shrinks after a fixed .85 s, then OnToComplete decrements the display and
			// destroys it.
			LeanTween.scale( instance.gameObject, new Vector3( 0, 0, 0 ), .5f ).
					  setEase( LeanTweenType.easeInQuad ).
					  setDelay( .85f ).setOnComplete( OnToComplete ).
					  setOnCompleteParam( instance );

		}

	}

	void OnToComplete( object i )
	{
		weaponPointsSystemRenderer.PointAnimatedOut();
		Destroy( ( Image )i );
	}
	
}
