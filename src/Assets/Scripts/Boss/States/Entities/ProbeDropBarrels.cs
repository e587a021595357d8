/*
 * Keeps at most one barrel on the scene. DropBarrel does nothing while isBarrelOnScene is set, and
 * the barrel clears that flag when it turns into a floor trap. Barrels are created in batches of
 * extraBarrels and used in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProbeDropBarrels : MonoBehaviour
{
	public ProffesorProbeBarrel prefab;
	public int extraBarrels = 5;
	public bool isBarrelOnScene;
	private int index;

	private ProffesorProbe boss;
	private List<ProffesorProbeBarrel> fallingBarrels;

	public void Init(ProffesorProbe boss)
	{
		this.boss = boss;
		fallingBarrels = new List<ProffesorProbeBarrel> ();
	}

	public void DropBarrel()
	{
		if (!isBarrelOnScene)
		{
			// With extraBarrels 5, the first call spawns barrels 0 to 4. When index reaches 5,
			// which equals Count, five more are added and barrel 5 is used.
			if (index == 0 || index == fallingBarrels.Count)
			{
				SpawnBarrels ();
			}

			fallingBarrels [index++].ActivateBarrel ();
			isBarrelOnScene = true;
		}

	}

	private void SpawnBarrels()
	{
		for (int i = 0; i < extraBarrels; i++) 
		{
			ProffesorProbeBarrel barrel = Instantiate (prefab);
			barrel.Init (this, boss);
			fallingBarrels.Add (barrel);
		}
	}
}
