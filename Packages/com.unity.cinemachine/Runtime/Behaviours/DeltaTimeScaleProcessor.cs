using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// An extension of the new input system that fixes an issue where input with delta coordinates
/// are too low in WebGL.
/// </summary>
// Workaround for WebGL input volume bug
// WebGl appears to be reporting mouse input as a per-frame delta rather than per-time delta
// as other platforms do.   See:
// https://issuetracker.unity3d.com/product/unity/issues/guid/UUM-47576
// https://issuetracker.unity3d.com/product/unity/issues/guid/UUM-45767
// https://issuetracker.unity3d.com/product/unity/issues/guid/UUM-45682
// https://issuetracker.unity3d.com/product/unity/issues/guid/UUM-45681
// This input processor corrects the error.  If the WebGL bug ever gets fixed,
// the processor would have to be disabled by a version test.
// When disabling, search the project for  "DeltaTimeScaleProcessor" and
// remove or disable where it is used.
internal class DeltaTimeScaleProcessor : InputProcessor<Vector2>
{
    public override Vector2 Process(Vector2 value, InputControl control)
    {
        // Dividing by unscaled frame time turns a per-frame delta into a per-second rate that
        // ignores Time.timeScale; for example, 2 units over a 0.02 s frame gives 100.
        return value / Time.unscaledDeltaTime;
    }
    [RuntimeInitializeOnLoadMethod]
    static void Initialize()
    {
        // Registration lets input bindings refer to this processor by its type name.
        InputSystem.RegisterProcessor<DeltaTimeScaleProcessor>();
    }
}
