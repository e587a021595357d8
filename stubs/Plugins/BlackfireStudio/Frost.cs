// Stand-in for BlackfireStudio's Frost camera effect: it holds how much of the screen the frost covers, nothing is drawn.
using UnityEngine;

namespace BlackfireStudio
{
    public class Frost : MonoBehaviour
    {
        public float coverage;
    }
}
