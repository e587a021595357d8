/*
 * Counts progress toward one platform achievement and, once the accumulated steps reach
 * totalSteps, marks it complete and awards it through PlatformsSystem.
 */
using UnityEngine;

public class AchievementData
{
	public readonly PlatformAchievementId id;
	public readonly int totalSteps = 1;

	int steps;
	bool isComplete;

    public AchievementData(PlatformAchievementId _id, int _totalSteps = 1)
	{
		isComplete = false;
		id = _id;
		totalSteps = _totalSteps;
	}

	public void Progress(int _steps)
	{
		// Progress after completion is ignored, so Award is not called a second time.
		if (isComplete)
			return;

		steps += _steps;

		AchiementsObserver.Debug("Achievement " + id.ToString() + " - steps : " + steps);

		if (steps >= totalSteps)
		{
			isComplete = true;
			AchiementsObserver.Debug("Achievement " + id.ToString() + " : complete");
			PlatformsSystem.Award(id);
		}

	}
}
