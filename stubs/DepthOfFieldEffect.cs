// Stand-in for the depth-of-field image effect, which the renderer draws: a plain Behaviour that is
// switched on and off.
public class DepthOfFieldEffect : UnityEngine.Behaviour { }
