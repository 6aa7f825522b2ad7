// Stand-in for Unity.Collections, Unity.Jobs, Unity.Burst and Unity.Mathematics: native containers on managed memory,
// jobs that run at once when scheduled, plain Burst attributes, and the float4 maths that the game calls.
using System;
using Unity.Jobs;

namespace Unity.Collections
{
    public enum Allocator
    {
        Invalid,
        None,
        Temp,
        TempJob,
        Persistent
    }

    public enum NativeArrayOptions
    {
        UninitializedMemory,
        ClearMemory
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class ReadOnlyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class NativeDisableParallelForRestrictionAttribute : Attribute { }

    public struct NativeArray<T> : IDisposable where T : struct
    {
        private T[] _array;

        public NativeArray(int length, Allocator allocator, NativeArrayOptions options = NativeArrayOptions.ClearMemory) =>
            _array = new T[length];

        public bool IsCreated => _array != null;

        public T this[int index]
        {
            get => _array[index];
            set => _array[index] = value;
        }

        public void Dispose() => _array = null;
    }

    public struct NativeReference<T> : IDisposable where T : unmanaged
    {
        private T[] _value;

        public NativeReference(T value, Allocator allocator) => _value = new[] { value };

        public bool IsCreated => _value != null;

        public T Value
        {
            get => _value[0];
            set => _value[0] = value;
        }

        public void Dispose() => _value = null;
    }
}

namespace Unity.Jobs
{
    public interface IJob
    {
        void Execute();
    }

    public interface IJobParallelFor
    {
        void Execute(int index);
    }

    /// <summary>Jobs run when they are scheduled, so a handle is always complete.</summary>
    public struct JobHandle
    {
        public void Complete() { }
    }

    public static class IJobExtensions
    {
        public static JobHandle Schedule<T>(this T jobData, JobHandle dependsOn = default) where T : struct, IJob
        {
            jobData.Execute();
            return default;
        }
    }

    public static class IJobParallelForExtensions
    {
        public static JobHandle Schedule<T>(this T jobData, int arrayLength, int innerloopBatchCount, JobHandle dependsOn = default)
            where T : struct, IJobParallelFor
        {
            for (var i = 0; i < arrayLength; i++) jobData.Execute(i);
            return default;
        }
    }
}

namespace Unity.Burst
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Assembly)]
    public class BurstCompileAttribute : Attribute { }
}

namespace Unity.Mathematics
{
    [Serializable]
    public struct float4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public float4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public static class math
    {
        public static float length(float4 x) => (float)Math.Sqrt(x.x * x.x + x.y * x.y + x.z * x.z + x.w * x.w);

        public static float lerp(float x, float y, float s) => x + s * (y - x);
    }
}
