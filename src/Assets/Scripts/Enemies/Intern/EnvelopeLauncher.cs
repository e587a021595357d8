/*
 * Creates a fixed set of envelopes at Init. Each ShootEnvelopes call drops every one of them at a
 * random point over the play area, one after another with delay seconds between.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnvelopeLauncher : MonoBehaviour {
    public int numberOfEnvelopes = 0;
    public Envelope envelopPrefab;

    public float delay = .5f;
    public float Xoffset = 3;
    public float Yoffset = 1;
    public float envelopeDistance = 5;
    private List<Vector2> dropPositions = new List<Vector2>();

    private List<Envelope> envelopes;
    private Bounds playerBounds;
    private CameraFollow cameraManager;

    public void Init(Bounds playerBounds, CameraFollow cameraManager)
    {
        this.playerBounds = playerBounds;
        this.cameraManager = cameraManager;
        envelopes = new List<Envelope>();
        // Detaching makes the launcher a root object, so it neither follows nor is destroyed with
        // its former parent.
        transform.SetParent(null);
        SpawnEnvelopes();
    }

    public void ShootEnvelopes()
    {
        StartCoroutine(ActivateWithDelay(delay));
    }

    private void SpawnEnvelopes()
    {
        for(int i = 0; i < numberOfEnvelopes; i ++)
        {
            // Each envelope is spawned off at (20, 20, 0), and Envelope.Init then hides it until
            // it is activated.
            var env = Instantiate(envelopPrefab, new Vector3(20, 20, 0), Quaternion.identity);
            env.Init();
            envelopes.Add(env);
        }
    }

    private Vector3 DropPosition()
    {
        // x comes from the camera's horizontal span inset by Xoffset on each side, and y from the
        // player bounds raised by Yoffset at the bottom; the float Random.Range includes both
        // ends.
        float xPos = Random.Range(cameraManager.Min.x + Xoffset, cameraManager.Max.x - Xoffset);
        float yPos = Random.Range(playerBounds.min.y + Yoffset, playerBounds.max.y);
        Vector2 dropPos = new Vector2(xPos, yPos);

        foreach (Vector2 position in dropPositions)
        {
            // For each earlier drop in this volley it rerolls, at most 5 times, while the new
            // point is closer than envelopeDistance, then keeps what it has. A reroll made for a
            // later position is not rechecked against earlier ones, so spacing is best effort.
            int limiter = 0;
            float distance = Vector2.Distance(position, dropPos);
            while (distance < envelopeDistance && limiter++ < 5)
            {
                xPos = Random.Range(cameraManager.Min.x + Xoffset, cameraManager.Max.x - Xoffset);
                yPos = Random.Range(playerBounds.min.y + Yoffset, playerBounds.max.y);
                dropPos = new Vector2(xPos, yPos);
                distance = Vector2.Distance(position, dropPos);
            }
        }
        dropPositions.Add(dropPos);
        return dropPos;
    }

    private IEnumerator ActivateWithDelay(float delay)
    {
        foreach (Envelope env in envelopes)
        {
            Vector3 dropPosition = DropPosition();
            env.Activate(dropPosition);
            yield return new WaitForSeconds(delay);
        }
        // Clearing after the volley means spacing only applies among drops of the same volley.
        dropPositions.Clear();
    }
}
