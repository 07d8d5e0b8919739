// Stand-in for the GlitchEffect camera image effect: a script that can be enabled and disabled.
// It draws nothing.
using UnityEngine;

public class GlitchEffect : MonoBehaviour
{
}
