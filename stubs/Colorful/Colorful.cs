// Stand-in for Colorful FX (Thomas Hourdel's post-processing effects; not available here): the effect components as data.
using UnityEngine;

namespace Colorful
{
    public class Glitch : MonoBehaviour
    {
    }
}
