/*
 * A train that, when sent, jumps to just outside the active area's player bounds on one side and
 * moves across for trainStop seconds, with only its leading collision side able to do damage. When
 * that time runs out it stops and both sides become harmless. StopTrain halts all further updates.
 */
using UnityEngine;

public class Train : MonoBehaviour
{
    private const string effectAnimation = "Play";

    public TrainCollision leftSide;
    public TrainCollision rightSide;

    private float speed = 15f;
    private float offset = 10f;
    private Vector3 dir;
    private bool isMoving;
    private bool isActive = true;

    private Animator animator;

    private float timer;
    private float trainStop = 2f;
    private Area ActiveArea;

    private void Update()
    {
        if (isActive)
        {
            if (isMoving)
            {
                timer += Time.deltaTime;
                // Movement lasts a fixed two seconds rather than until the train leaves the area.
                if (timer < trainStop)
                {
                    AIHelper.MoveTowards(transform, (Vector2)(transform.position + dir), Time.deltaTime, speed);
                }
                else
                {
                    isMoving = false;
                    leftSide.canDamage = false;
                    rightSide.canDamage = false;
                    timer = 0f;
                }
            }
        }
    }

    public void Init(Area ActiveArea)
    {
        this.ActiveArea = ActiveArea;
        animator = GetComponent<Animator>();
    }

    public void StopTrain()
    {
        isActive = false;
    }

    public void SendTrain(int side, float Speed)
    {
        speed = Speed;
        if (side == 0)
        {
            // Side 0 starts offset units past the area's max x and heads left, so the left face
            // leads and is the one that is armed.
            dir = new Vector3(-4, 0, 0);

            Vector3 Position = transform.position;
            Position.x = ActiveArea.PlayerBounds.max.x + offset;
            transform.position = Position;

            leftSide.canDamage = true;
        }
        else
        {
            // Side 1 mirrors this: it starts left of the area and arms the right face.
            dir = new Vector3(4, 0, 0);

            Vector3 Position = transform.position;
            Position.x = ActiveArea.PlayerBounds.min.x - offset;
            transform.position = Position;

            rightSide.canDamage = true;
        }
        animator.SetTrigger(effectAnimation);

        isMoving = true;
    }
}
