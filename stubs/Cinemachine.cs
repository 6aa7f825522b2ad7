// Stand-in for Cinemachine (Unity.Cinemachine): a virtual camera that runs its extensions' callbacks for a pipeline
// stage, the camera state that they correct, per-camera extra state and the damper. Nothing is rendered.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Cinemachine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SaveDuringPlayAttribute : Attribute { }

    public static class CinemachineCore
    {
        public enum Stage
        {
            Body,
            Aim,
            Noise,
            Finalize
        }
    }

    public struct LensSettings
    {
        public float OrthographicSize;
        public float Aspect;
    }

    public struct CameraState
    {
        public LensSettings Lens;
        public Vector3 RawPosition;
        public Vector3 PositionCorrection;

        public Vector3 GetCorrectedPosition() => RawPosition + PositionCorrection;
    }

    /// <summary>A virtual camera: runs its extensions for each stage of its pipeline.</summary>
    public class CinemachineVirtualCameraBase : MonoBehaviour
    {
        public CameraState State;

        public bool PreviousStateIsValid { get; set; }

        /// <summary>Hands the camera's state to each extension on this GameObject for the given stage.</summary>
        public void InvokePostPipelineStageCallback(CinemachineCore.Stage stage, float deltaTime)
        {
            foreach (var extension in GetComponentsInChildren<CinemachineExtension>(true))
            {
                if (extension.gameObject == gameObject)
                {
                    extension.InvokePostPipelineStageCallback(this, stage, ref State, deltaTime);
                }
            }
        }
    }

    public abstract class CinemachineExtension : MonoBehaviour
    {
        protected const float Epsilon = 0.0001f;

        private readonly Dictionary<CinemachineVirtualCameraBase, VcamExtraStateBase> _extraState = new();

        public abstract class VcamExtraStateBase { }

        protected T GetExtraState<T>(CinemachineVirtualCameraBase vcam) where T : VcamExtraStateBase, new()
        {
            if (!_extraState.TryGetValue(vcam, out var extra))
            {
                extra = _extraState[vcam] = new T();
            }

            return (T)extra;
        }

        internal void InvokePostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage,
            ref CameraState state, float deltaTime) => PostPipelineStageCallback(vcam, stage, ref state, deltaTime);

        protected abstract void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage,
            ref CameraState state, float deltaTime);
    }

    public static class Damper
    {
        private const float Epsilon = 0.0001f;

        /// <summary>The part of the initial amount that an exponential decay removes in deltaTime, so that 99% of it is gone after dampTime.</summary>
        public static float Damp(float initial, float dampTime, float deltaTime)
        {
            if (dampTime < Epsilon || Math.Abs(initial) < Epsilon) return initial;
            if (deltaTime < Epsilon) return 0;
            var decay = (float)Math.Exp(Math.Log(0.01) * deltaTime / dampTime);
            return initial * (1 - decay);
        }

        public static Vector3 Damp(Vector3 initial, float dampTime, float deltaTime) => new(
            Damp(initial.x, dampTime, deltaTime),
            Damp(initial.y, dampTime, deltaTime),
            Damp(initial.z, dampTime, deltaTime));
    }
}
