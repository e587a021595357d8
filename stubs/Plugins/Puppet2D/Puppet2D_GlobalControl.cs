// Stand-in for Puppet2D: the rig's global control component; it holds the puppet count and the flip flag.
using UnityEngine;

public class Puppet2D_GlobalControl : MonoBehaviour
{
    public static int PuppetCount;

    public bool flip;
}
