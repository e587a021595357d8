using UnityEngine;
using System.Collections.Generic;

public class SlaughterHouseManager : MonoBehaviour {
	public PlayerManager transformationController;

	#region Main Menu Manager callback functions
	protected void OnDestroy()
	{
		ArenaDataLoader.ClearDatabase();
	}
	#endregion

	public List< Entity > SetupEnemies( EntityLevelData[] enemies )
	{
		List< Entity > enemiesList = new List< Entity >();

		foreach( var enemy in enemies )
		{
			for( int i = 0; i < enemy.count; i++ )
			{
				if( !enemy.isSeparator )
					enemiesList.Add( enemy.Entity );
				else
					enemiesList.Add( null );
			}
		}

		return enemiesList;
	}
}
