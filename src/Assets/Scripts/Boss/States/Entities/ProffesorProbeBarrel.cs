/*
 * Pairs a falling barrel with the floor trap that replaces it. Init parks the pair, inactive,
 * under the drop manager. ActivateBarrel detaches it before the barrel places itself, and
 * ActivateFloorTrap lets the manager drop the next barrel.
 */
using UnityEngine;

public class ProffesorProbeBarrel : MonoBehaviour
{
	public FallingBarrel fallingBarrel;
	public FloorTrap floorTrap;
	public ProffesorProbe boss;
	public ProbeDropBarrels barrelsDropManager;

	public void Init(ProbeDropBarrels barrelsDropManager,ProffesorProbe boss)
	{
		this.barrelsDropManager = barrelsDropManager;
		this.boss = boss;
		transform.SetParent (barrelsDropManager.transform);
		gameObject.SetActive (false);
		fallingBarrel.Init (this);
	}

	public void ActivateBarrel()
	{	
		gameObject.SetActive (true);
		transform.SetParent (null);
		fallingBarrel.Activate ();
	}

	public void ActivateFloorTrap()
	{
		barrelsDropManager.isBarrelOnScene = false;
		fallingBarrel.gameObject.SetActive (false);
		floorTrap.gameObject.SetActive (true);
	}
}
