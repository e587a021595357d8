/*
 * AnimateCustomCredit clones the icon once per unit, pops each clone out to a random point near
 * the start, then flies it along a Bezier curve to the target. Each arrival runs UnitArrived,
 * which destroys the clone and lowers the shared unitsLeft count. It then raises the per-unit
 * event, and the completion event once the count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

//Currency units burst from a point and fly to their counter (the object named gameObjectName)
public class AwardAnimation : MonoBehaviour
{
    public Image unitImage;
    public string gameObjectName;

    public event System.Action Event_Animation_Completed;
    public event System.Action Event_Unit_Animation_Completed;

    int unitsLeft;

    public void AnimateCredit(int amount, Vector3 fromPos)
    {
        AnimateCustomCredit(amount, fromPos, unitImage);
    }

    public void AnimateCustomCredit(int amount, Vector3 fromPos, Image icon)
    {
        // A non-positive amount spawns nothing, but still reports completion when no earlier units
        // are in flight.
        if (amount <= 0)
        {
            if (unitsLeft == 0 && Event_Animation_Completed != null)
            {
                Event_Animation_Completed();
            }
            return;
        }

        GameObject target = string.IsNullOrEmpty(gameObjectName) ? null : GameObject.Find(gameObjectName);
        // With no name, or no object found, the units fly to the icon's own position.
        Vector3 toPos = target != null ? target.transform.position : icon.transform.position;

        // Adds to units from earlier calls that are still flying, so completion waits for all of
        // them.
        unitsLeft += amount;
        // Staggers launches over one second: an amount of 4 gives 0.25, so the units leave at
        // 0.25, 0.5, 0.75 and 1.0 seconds.
        float dur = 1f / amount;
        for (int i = 0; i < amount; i++)
        {
            Image instance = Instantiate(icon);
            instance.transform.SetParent(icon.transform.parent);
            instance.gameObject.SetActive(true);
            instance.transform.position = fromPos;
            instance.transform.localScale = new Vector3(0, 0, 0);

            Vector2 rndCircle = Random.insideUnitCircle * 100;
            Vector3 endPos = fromPos + new Vector3(rndCircle.x, rndCircle.y);

            LeanTween.scale(instance.gameObject, new Vector3(1, 1, 1), 0.75f).setEase(LeanTweenType.easeOutElastic);
            LeanTween.move(instance.gameObject, endPos, 0.25f).setEase(LeanTweenType.easeOutQuad);

            LTBezierPath path = new LTBezierPath(new Vector3[] {
                endPos,
                RandomAround(toPos),
                RandomAround(toPos),
                toPos
            });

            // The 0.25 delay lets the burst move finish first, so the curve starts where the clone
            // landed.
            LeanTween.move(instance.gameObject, path.pts, 1f).setDelay(.25f + dur * i).setEase(LeanTweenType.easeInOutQuad).setOnComplete(() => UnitArrived(instance));
        }
    }

    void UnitArrived(Image instance)
    {
        Destroy(instance.gameObject);
        unitsLeft--;

        if (Event_Unit_Animation_Completed != null)
        {
            Event_Unit_Animation_Completed();
        }

        if (unitsLeft == 0 && Event_Animation_Completed != null)
        {
            Event_Animation_Completed();
        }
    }

    Vector3 RandomAround(Vector3 p)
    {
        p.x += Random.Range(-100, 100);
        p.y += Random.Range(-100, 100);
        return p;
    }
}
