using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Serialization;

using Unity.Cinemachine;

/// <summary>
/// An add-on for CinemachineVirtualCamera that post-processes the Camera state
/// so it will never show anything outside of the specified shape.
/// The shape is taken from a BoxCollider2D.
/// </summary>
[AddComponentMenu("")] // Hide in menu
[SaveDuringPlay] [ExecuteAlways] [DisallowMultipleComponent]
public class CustomConfiner : CinemachineExtension
{
    /// <summary>
    /// A collider defining the border of the camera view.  Only a BoxCollider2D
    /// confines the camera; other collider types are ignored.
    /// </summary>
    public Collider2D BoundingShape2D;

    [Tooltip("Damping applied around corners to avoid jumps.  Higher numbers are more gradual.")]
    [Range(0, 5)]
    [FormerlySerializedAs("m_Damping")]
    public float Damping;
    public float SlowingDistance;

    /// <summary>
    /// One flag for all cameras, while extra state is per camera. It starts false, so the first
    /// Body pass only resets and returns.
    /// </summary>
    private bool _isValid;

    /// <summary>Invalidates the cache so that damping starts over.</summary>
    public void InvalidateBoundDamp() => _isValid = false;

    private class VcamExtraState : VcamExtraStateBase
    {
        public Vector3 PreviousDisplacement;
        public Vector3 DampedDisplacement;
        public Vector3 PreviousCameraPosition;
        public float PreviousOrthoSize;
    }

    /// <summary>Callback to post-process a virtual camera's state</summary>
    /// <param name="vcam">The virtual camera being processed</param>
    /// <param name="stage">The current pipeline stage</param>
    /// <param name="state">Camera state, which the extension may modify</param>
    /// <param name="deltaTime">Effective deltaTime for the state update</param>
    protected override void PostPipelineStageCallback(
        CinemachineVirtualCameraBase vcam,
        CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
    {
        if (stage == CinemachineCore.Stage.Body)
        {
            if (BoundingShape2D == null)
            {
                return;
            }

            if (BoundingShape2D is BoxCollider2D originalCollider)
            {
                var aspect = state.Lens.Aspect;
                var height = state.Lens.OrthographicSize;
                // currentSize holds half-extents of an orthographic view: size 5 at aspect 16:9
                // gives 8.89 by 5.
                var width = height * 2 * aspect;
                var currentSize = new Vector3(width / 2, height, 0);

                var extra = GetExtraState<VcamExtraState>(vcam);

                if (!_isValid) // cache was invalidated
                {
                    extra.PreviousDisplacement = Vector3.zero;
                    extra.DampedDisplacement = Vector3.zero;
                    _isValid = true;
                    return; // Nothing to do this frame
                }

                // The state provides the camera's desired position, before being displaced
                // by the confiner
                var localPos = state.GetCorrectedPosition();
                var oldPos = localPos;

                // Only scale enters the extent, so the box is used axis-aligned; the centre alone
                // follows the transform.
                var scaledBounds = (Vector3)(originalCollider.size * (Vector2)originalCollider.transform.lossyScale); // size of collider in world units
                var center = originalCollider.transform.TransformPoint(originalCollider.offset);

                var containWidth = currentSize.x > scaledBounds.x / 2f;
                var containHeight = currentSize.y > scaledBounds.y / 2f;

                // Range for the camera centre that keeps the view inside: a 20-wide box at 0 with
                // half-width 8.89 gives x in −1.11..1.11. A larger view makes min pass max; that
                // axis is centred below.
                var boundingBoxMin = center - scaledBounds / 2f + currentSize;
                var boundingBoxMax = center + scaledBounds / 2f - currentSize;

                localPos.x = Mathf.Clamp(localPos.x, boundingBoxMin.x, boundingBoxMax.x);
                localPos.y = Mathf.Clamp(localPos.y, boundingBoxMin.y, boundingBoxMax.y);
                // view wider than the bounds -> centre horizontally
                // view taller than the bounds -> centre vertically
                if (containWidth)
                {
                    localPos.x = center.x;
                }

                if (containHeight)
                {
                    localPos.y = center.y;
                }
                float distanceFromEdge = GetDistanceFromEdge(oldPos, boundingBoxMin, boundingBoxMax, containWidth, containHeight);

                if (SlowingDistance > Epsilon && deltaTime >= 0 && distanceFromEdge < SlowingDistance)
                {
                    Vector3 prevCamPos = extra.PreviousCameraPosition;
                    // the delta vertex, in case the new proposed camera pos is far away
                    Vector3 deltaPos = localPos - prevCamPos;

                    if (deltaPos.magnitude > Epsilon)
                    {
                        Vector3 deltaOld = localPos - oldPos;  // correction applied by the bounds
                        // Eases only when the step from last frame points the way the bounds push;
                        // with no correction the dot is 0.
                        float dot = Vector3.Dot(deltaPos.normalized, deltaOld.normalized);
                        if (dot > 0)
                        {
                            float t = distanceFromEdge / SlowingDistance;
                            t = Mathf.Clamp01(t);

                            // Smootherstep of t: 0 holds last frame's position, 1 takes the new
                            // one, and a quarter of SlowingDistance from the edge gives about 0.10
                            // of the step.
                            float smoothHermite = t * t * t * (t * (6 * t - 15) + 10);
                            localPos = Vector3.Lerp(prevCamPos, localPos, smoothHermite);
                        }
                    }
                }

                // Keep the camera at a fixed Z
                localPos.z = -10;

                var prevDisplacement = extra.PreviousDisplacement; // displacement from previous frame
                var displacement = localPos - oldPos; // current frame displacement
                extra.PreviousDisplacement = displacement;

                // A zoom change moves the limits, so damping snaps instead of easing.
                var sizeChanged = !Mathf.Approximately(height, extra.PreviousOrthoSize);
                extra.PreviousOrthoSize = height;

                // Carry over the effects of the lookahead damper, to avoid overshooting into a jittery dead-end
                if (!vcam.PreviousStateIsValid || deltaTime < 0 || Damping <= 0 || sizeChanged)
                {
                    extra.DampedDisplacement = Vector3.zero; // snap
                }
                else
                {
                    // Only increase damped displacement
                    // If direction changes, don't decrease damped displacement 
                    if (prevDisplacement.sqrMagnitude > 0.01f && Vector2.Angle(prevDisplacement, displacement) > 10f)
                    {
                        // A turn over 10 degrees after a correction above 0.1 units adds the
                        // change to the lag, so the new correction eases in.
                        extra.DampedDisplacement += displacement - prevDisplacement;
                    }

                    // Damper.Damp gives the part to drop this frame; what remains is held back
                    // from displacement.
                    extra.DampedDisplacement -= Damper.Damp(
                        extra.DampedDisplacement, Damping, deltaTime);

                    displacement -= extra.DampedDisplacement;
                }

                _isValid = true; // state is now valid for future frames

                state.PositionCorrection += displacement;
                // Stored after the correction so next frame's easing starts from where the camera
                // actually went.
                extra.PreviousCameraPosition = state.GetCorrectedPosition();
            }
        }
    }

    private float GetDistanceFromEdge(Vector3 camPos, Vector3 min, Vector3 max, bool isWidthOver, bool isHeightOver)
    {
        // axes the view overflows are skipped; if both are skipped return 0
        float dist = float.MaxValue;
        if (!isWidthOver)
            dist = Mathf.Min(dist, Mathf.Min(Mathf.Abs(camPos.x - min.x), Mathf.Abs(camPos.x - max.x)));
        if (!isHeightOver)
            dist = Mathf.Min(dist, Mathf.Min(Mathf.Abs(camPos.y - min.y), Mathf.Abs(camPos.y - max.y)));
        
        return dist < float.MaxValue ? dist : 0f;
    }
}
