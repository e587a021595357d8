/*
 * Places four barrels at the first four points, drops them in one after another and keeps moving
 * which one is active. Init creates the barrels under this object. DropBarrels starts a staggered
 * drop that makes one random barrel active and turns on a timer. Every switchTime seconds, that
 * timer makes a different random barrel the only active one. DisableBarrels hides them all and
 * stops the timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WizardBarrelManager : MonoBehaviour,EventListener
{
    public WizardBarrel barrelPrefab;
    public Transform[] points;
    public float barrelDropDelay = 0.1f;

    public float switchTime = 3;

    private float timer;
    private bool timerIsActive;
    private CaptainWizard wizard;

    private List<WizardBarrel> spawnedBarrels;

    private int index;

   private void Update()
    {
        if (timerIsActive)
        {
            timer += Time.deltaTime;

            if (timer > switchTime)
            {
                SwitchBarrels();
                timer = 0;
            }
        }
    }

   public void Init(CaptainWizard Wizard)
   {
	   wizard = Wizard;
	   spawnedBarrels = new List<WizardBarrel>();
       SpawnBarrels();
       
   }

    public void DropBarrels()
    {
        StartCoroutine(DropBarrelsWithDelay(barrelDropDelay));
        timerIsActive = true;
    }

    public void DisableBarrels()
    {
        for(int i = 0; i < spawnedBarrels.Count; i++)
        {
            spawnedBarrels[i].Disable();
        }

        timerIsActive = false;
        timer = 0;
    }

    private void SpawnBarrels()
    {
        // Exactly four barrels are made, so points needs at least four entries.
        for (int i = 0; i < 4; i++)
        {
           WizardBarrel barrel = Instantiate(barrelPrefab, points[i].position, Quaternion.identity);
            barrel.transform.SetParent(transform);
            spawnedBarrels.Add(barrel);
        }

    }

    private void SwitchBarrels()
    {
        // The loop redraws until the index differs from the last one, so the active barrel always
        // moves; this needs at least two barrels to finish.
        int lastIndex = index;
        
        do
        {
            // The integer overload excludes the upper bound, so the index runs from 0 to Count -
            // 1.
            index = Random.Range(0, spawnedBarrels.Count);
        }
        while (lastIndex == index);

        for (int i = 0; i < spawnedBarrels.Count; i++)
        {
            if (spawnedBarrels[i] != null) 
			{
                if(i == index)
                    spawnedBarrels[i].SwitchState(true);
                else
                    spawnedBarrels[i].SwitchState(false);
			}
            
        }



    }

    private IEnumerator DropBarrelsWithDelay(float delay)
    {

        // This local shadows the field, so SwitchBarrels still compares against the field, which
        // starts at 0.
        int index = Random.Range(0, spawnedBarrels.Count);

        for (int i = 0; i < spawnedBarrels.Count; i++)
        {
			if (spawnedBarrels[i] != null) 
			{
                if(i == index)
                    spawnedBarrels[i].Init(true,wizard);
                else
                    spawnedBarrels[i].Init(false, wizard);

                // The wait comes after each barrel, so with delay 0.1 the barrels start 0.1
                // seconds apart and the fourth starts at about 0.3 seconds.
                yield return new WaitForSeconds(delay);
        		
			}
            
        }
    }
}
