/*
 * Fades out a covering canvas group when the node screen starts, and shows or removes a node's
 * info popup and card, locking scrolling while info is shown.
 */
using UnityEngine;

public class WeaponPointsNodeCollectionRenderer : MonoBehaviour
{
	public CanvasGroup canvasGroup;
	public WeaponPointNodeRoot root;
	public ScrollController scrollController;

	void Awake()
	{
		scrollController = GetComponent< ScrollController >();
		root = GetComponentInChildren< WeaponPointNodeRoot >();
		// The cover begins opaque; Init fades it to 0 over one second after a .5 s delay.
		canvasGroup.alpha = 1;
	}

	public void Init()
	{
		LeanTween.value( gameObject, 1, 0, 1 ).
				      setOnUpdate( ( float val ) =>
				                  {
										canvasGroup.alpha = val;
				                  } ).
			                      setDelay( .5f );
	}

    public void AnimationActive( float s )
    {

        scrollController.AnimationActive( s );

    }

    public void RemoveInfo()
    {

		// Scrolling is re-enabled 0.1 s later through a string-named Invoke, which must match
		// EnableScroll.
		Invoke("EnableScroll",.1f);
       FindObjectOfType< WeaponPointInfoPopup >().Hide();
		GetComponent< WeaponPointsNodeCollectionController >().canvasController.OnHideCard();
   }

	void EnableScroll()
	{
		scrollController.Locked = false;
	}

    public void ShowInfo( WeaponPointNode weaponPointNode )
    {
        scrollController.Locked = true;
        FindObjectOfType< WeaponPointInfoPopup >().ShowInfo( weaponPointNode );
		GetComponent< WeaponPointsNodeCollectionController >().canvasController.ShowInfo( weaponPointNode );
    }

}
