// Stand-in for Unity.Collections, Unity.Jobs, Unity.Burst and Unity.Mathematics: native containers on managed memory,
// jobs that run at once when scheduled, plain Burst attributes, and the float4 maths that the game calls.
using System;
using System.Linq;
using Unity.Collections;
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

    /// <summary>The engine's safety check: a parallel-for job's array takes only the indices of the batch that runs.</summary>
    internal interface IParallelForRange
    {
        void SetRange(int minIndex, int maxIndex);
    }

    public struct NativeArray<T> : IDisposable, IParallelForRange where T : struct
    {
        private T[] _array;
        private int _minIndex;
        private int _maxIndex;

        /// <summary>
        /// The allocator and options are ignored: the memory is a managed array and is always
        /// zeroed, unlike Unity, where UninitializedMemory leaves the contents undefined.
        /// </summary>
        public NativeArray(int length, Allocator allocator, NativeArrayOptions options = NativeArrayOptions.ClearMemory) =>
            (_array, _minIndex, _maxIndex) = (new T[length], 0, length - 1);

        public bool IsCreated => _array != null;

        public T this[int index]
        {
            get => _array[CheckRange(index)];
            set => _array[CheckRange(index)] = value;
        }

        void IParallelForRange.SetRange(int minIndex, int maxIndex) => (_minIndex, _maxIndex) = (minIndex, maxIndex);

        private int CheckRange(int index) => index < _minIndex || index > _maxIndex
            ? throw new IndexOutOfRangeException($"Index {index} is out of restricted IJobParallelFor range [{_minIndex}...{_maxIndex}]")
            : index;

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
        /// <summary>
        /// Runs the job at once on the calling thread and ignores dependsOn, unlike Unity, where
        /// Schedule queues the job and Complete waits for it.
        /// </summary>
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
            object job = jobData;
            var restricted = typeof(T).GetFields().Where(field => typeof(IParallelForRange).IsAssignableFrom(field.FieldType)
                && !field.IsDefined(typeof(ReadOnlyAttribute), false) && !field.IsDefined(typeof(NativeDisableParallelForRestrictionAttribute), false)).ToArray();
            // Batches run one after another in index order on this thread, unlike Unity, which
            // spreads them over worker threads in no set order.
            for (var begin = 0; begin < arrayLength; begin += innerloopBatchCount)
            {
                var end = Math.Min(begin + innerloopBatchCount, arrayLength);
                foreach (var field in restricted)
                {
                    var array = (IParallelForRange)field.GetValue(job);
                    array.SetRange(begin, end - 1);
                    field.SetValue(job, array);
                }
                for (var i = begin; i < end; i++) ((IJobParallelFor)job).Execute(i);
            }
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
