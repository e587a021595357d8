/*
 * Grid trap entry. Init hands Complete to the grid as its finish callback, Activate shows and
 * starts the grid, and Complete notifies whoever set OnTrapFinished and then hides itself.
 */
using UnityEngine;
using StrUtil.Easing;

public class GridTrapManager : BaseTrapClass
{
	public GridManager gridTrapManager;
	public GridLasers lasers;

	public override void Init(GamePlayManager gamePlayManager)
	{
		gridTrapManager.Init(Complete);
		lasers.Init();
	}
	public override void Activate()
	{
		gameObject.SetActive(true);
		gridTrapManager.Activate();
	}
	public override void Complete()
	{
		if(OnTrapFinished != null)
		{
			OnTrapFinished.Invoke();
		}
		gameObject.SetActive (false);
	}
	public override void Paused (bool paused)
	{
	}
}
