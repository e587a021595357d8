/*
 * Configures each node in the scene from an inspector table keyed by beast type. The node gets its
 * config data, and its renderer gets render data plus the sprite set for its tier; nodes with no
 * entry are left as they are. The tree is then invalidated and saved.
 */
using UnityEngine;
using System;


[ Serializable ]
public class NodeData
{
    public BeastType ID;
    public WeaponPointConfigData ConfigData;
    public WeaponPointsRenderData RenderData;

}

public class WeaponPointsNodesDecorator : MonoBehaviour
{

    public WeaponPointsNodeSpriteData[] NodeSpriteData;
    public NodeData[] NodeData;

    public void Init()
    {
		foreach( WeaponPointNodeRenderer node in FindObjectsOfType< WeaponPointNodeRenderer >( ) )
        {

			WeaponPointNode wpNode = node.GetComponent< WeaponPointNode >();
            NodeData data = GetDataById( wpNode.ID );

            if( data == null )
            {
                continue;
            }

            wpNode.Init( data.ConfigData );
			node.Init( data.RenderData, NodeSpriteData[ data.ConfigData.Tier ] );

        }

        FindObjectOfType< WeaponPointNodeRoot >().Invalidate();

    }

    NodeData GetDataById( BeastType Id )
    {

        // Linear search: the first matching entry wins on duplicates, and the result is null when
        // none match.
        for( int i = 0; i < NodeData.Length; i++ )
        {
            
            if( NodeData[ i ].ID == Id )
            {
                return NodeData[ i ];
            }
        }

        return null;

    }

}
