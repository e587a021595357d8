/*
 * Interactable comic book that drops where a creeper died, is thrown to a drop point when the
 * player interacts with it, sets the wizard alight there and then hides. DropComic places and
 * shows it with its collider on. The stay action kills every creeper and starts the throw. Update
 * moves it to dropPoint and, on arrival, plays the fire animation and calls the wizard's
 * ComicOnFire. TurnFireOff plays idle and, a second later, hides the comic and reattaches it.
 */
using UnityEngine;
using System.Collections;

public class ComicBook : InteractableArea
{
    private const string Spawn = "Spawn";
    private const string Idle = "Idle";
    private const string OnFire = "On Fire";
    private const string Throw = "Throw";

    public Transform dropPoint;
    public bool comicIsDropped;
    public CaptainWizard wizard;
    public float speed = 20;
    public float dropRadius = 1;

    private bool throwComic;
    private Animator animator;
    private Collider2D myCollider;
    private Transform parentTransform;

    private void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        myCollider = GetComponent<Collider2D>();
        // The original parent is kept so PutFireOut can reattach the comic after the throw
        // detaches it.
        parentTransform = transform.parent;
    }

    private void Update()
    {
        if (throwComic)
        {
            float distance = AIHelper.GetDistance((Vector2)transform.position, (Vector2)dropPoint.position);

            // Arrival means within 0.1 units. The flag is cleared so ComicOnFire runs once per
            // throw.
            if (distance > 0.1f)
            {
                AIHelper.MoveTowards(transform, dropPoint.position, Time.deltaTime, speed);
            }
            else
            {
                throwComic = false;
                animator.Play(OnFire);
                wizard.ComicOnFire();
            }
        }
    }

    public void DropComic(Vector3 position)
    {
        transform.position = position;
        comicIsDropped = true;
        gameObject.SetActive(true);

        if (myCollider != null)
        {
            myCollider.enabled = true;
        }
    }

    public void TurnFireOff()
    {
        animator.Play(Idle);
        StartCoroutine(PutFireOut());
    }

    public void DisableComic()
    {
        comicIsDropped = false;
        gameObject.SetActive(false);
    }

    protected override void OnStayAction()
    {
        wizard.spawner.KillAll();
        ThrowComic();
    }

    private void ThrowComic()
    {
        animator.Play(Throw);
        throwComic = true;
        // Detaching keeps the flight from being moved by the former parent.
        transform.SetParent(null);

        // With the collider off, no further overlaps are reported while the comic flies.
        if (myCollider != null)
        {
            myCollider.enabled = false;
        }
    }

    private void ChangeMarkerSide(Player player)
    {
        // Mirrors the parent of the player's press-B prompt to match the player's direction: -1
        // when facing left, 1 otherwise.
        Vector3 scale = player.PlayerAnimator.pressBAnimator.transform.parent.localScale;

        if (player.Direction == Vector3.left)
        {
            scale.x = -1;
        }
        else
        {
            scale.x = 1;
        }

        player.PlayerAnimator.pressBAnimator.transform.parent.localScale = scale;
    }

    private IEnumerator PutFireOut()
    {
        // The one-second wait lets the idle animation show before the comic is hidden.
        yield return new WaitForSeconds(1);
        DisableComic();
        transform.SetParent(parentTransform);
    }
}
