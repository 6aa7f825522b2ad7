/*
 * Runs a fixed-capacity list of callbacks against one shared value passed by reference. Each
 * callback pairs a managed state object with a delegate. Add keeps both alive behind GCHandles and
 * stores their pointers in a native entry array. Process first runs a parallel job that derives a
 * cost per entry from its prediction vector, then a single job that sorts the order array by that
 * cost. It waits for both jobs, then invokes the callbacks on the calling thread in sorted order.
 * Dispose frees the handles and the native containers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnityEngine;
using Unity.Burst;
using Unity.Collections;
using Unity.Jobs;
using Unity.Mathematics;

namespace Testing
{
    /// <summary>
    /// The state arrives as its class type and the value by reference, so each callback sees the
    /// changes made by the callbacks before it.
    /// </summary>
    public delegate void ProcessAction<in T, TRefValue>(T state, ref TRefValue value) 
        where T : class;

    [BurstCompile]
    public sealed class Processor<TRefValue> : IDisposable
        where TRefValue : unmanaged
    {
        private const int CACHE_LINE_SIZE = 64;
        /// <summary>
        /// Inner-loop batch count for the parallel job, so a worker takes indices in groups of this
        /// size.
        /// </summary>
        private const int BATCH_SIZE = 64;

        private NativeArray<ProcessorEntry> _entries;
        private NativeArray<int> _processingOrder;
        private NativeArray<float> _executionCosts;
        /// <summary>
        /// Number of used slots; Add writes at this index and then increments it.
        /// </summary>
        private NativeReference<int> _count;
        private readonly int _capacity;
        private bool _isDisposed;

        [StructLayout(LayoutKind.Sequential, Pack = CACHE_LINE_SIZE)]
        private struct ProcessorEntry
        {
            public IntPtr StatePtr;
            public IntPtr InvokerPtr;
            public float4 PredictionData;
            public unsafe fixed byte Padding[40];
        }

        /// <summary>
        /// All arrays are sized to capacity. The order starts as the identity 0..capacity-1, so
        /// entries run in insertion order until a sort reorders them.
        /// </summary>
        public Processor(int capacity, Allocator allocator = Allocator.TempJob)
        {
            _capacity = capacity;
            _entries = new NativeArray<ProcessorEntry>(capacity, allocator, NativeArrayOptions.ClearMemory);
            _processingOrder = new NativeArray<int>(capacity, allocator);
            _executionCosts = new NativeArray<float>(capacity, allocator, NativeArrayOptions.ClearMemory);
            _count = new NativeReference<int>(0, allocator);

            for (int i = 0; i < capacity; ++i)
                _processingOrder[i] = i;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Add<TState>(TState state, Testing.ProcessAction<TState, TRefValue> action) where TState : class
        {
            // Going past capacity throws. No member removes entries, so slots are never reused.
            if (_count.Value >= _capacity)
                throw new InvalidOperationException("Processor at capacity");

            // Normal GCHandles keep the state and the invoker reachable until Dispose frees them.
            // The native entry holds only their IntPtr form.
            var stateHandle = GCHandle.Alloc(state);
            var invokerHandle = GCHandle.Alloc(new ActionInvoker<TState>(action));

            var entry = new ProcessorEntry
            {
                StatePtr = GCHandle.ToIntPtr(stateHandle),
                InvokerPtr = GCHandle.ToIntPtr(invokerHandle),
                PredictionData = new float4(1, 1, 1, 1)
            };

            _entries[_count.Value] = entry;
            _count.Value++;
        }

        [BurstCompile]
        public void Process(ref TRefValue value)
        {
            int count = _count.Value;
            // With no entries nothing is scheduled and value is left unchanged.
            if (count == 0) return;

            var processJob = new ProcessBatchJob
            {
                Entries = _entries,
                ProcessingOrder = _processingOrder,
                ExecutionCosts = _executionCosts,
                DeltaTime = Time.deltaTime,
                Count = count
            };

            var optimizeJob = new OptimizeProcessingOrderJob
            {
                Entries = _entries,
                ProcessingOrder = _processingOrder,
                ExecutionCosts = _executionCosts,
                Count = count
            };

            var processHandle = processJob.Schedule(count, BATCH_SIZE);
            // The sort job depends on processHandle, so it runs only after every cost is written.
            // Complete blocks until both jobs finish, before the order array is read below.
            var optimizeHandle = optimizeJob.Schedule(processHandle);
            optimizeHandle.Complete();

            // Callbacks run one after another on the calling thread in ascending cost order, each
            // receiving the value as changed by the earlier ones.
            for (int i = 0; i < count; ++i)
            {
                int index = _processingOrder[i];
                ProcessEntry(index, ref value);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void ProcessEntry(int index, ref TRefValue value)
        {
            var entry = _entries[index];
            var state = GCHandle.FromIntPtr(entry.StatePtr).Target;
            var invoker = (IActionInvoker)GCHandle.FromIntPtr(entry.InvokerPtr).Target;

            // An entry whose state or invoker target is null is skipped without error.
            if (state != null && invoker != null)
                invoker.Invoke(state, ref value);
        }

        public void Dispose()
        {
            // Calling this a second time does nothing.
            if (_isDisposed) return;

            int count = _count.Value;
            for (int i = 0; i < count; ++i)
            {
                var entry = _entries[i];
                // Only filled slots hold a nonzero state pointer, because slots past count stay
                // zeroed.
                if (entry.StatePtr != IntPtr.Zero)
                {
                    GCHandle.FromIntPtr(entry.StatePtr).Free();
                    GCHandle.FromIntPtr(entry.InvokerPtr).Free();
                }
            }

            if (_entries.IsCreated) _entries.Dispose();
            if (_processingOrder.IsCreated) _processingOrder.Dispose();
            if (_executionCosts.IsCreated) _executionCosts.Dispose();
            if (_count.IsCreated) _count.Dispose();

            _isDisposed = true;
        }

        private interface IActionInvoker
        {
            void Invoke(object state, ref TRefValue value);
        }

        /// <summary>
        /// Wraps the typed delegate behind a non-generic interface, so entries of different state
        /// types can be stored alike. The object state is cast back to TState on each call.
        /// </summary>
        private readonly struct ActionInvoker<TState> : IActionInvoker where TState : class
        {
            private readonly Testing.ProcessAction<TState, TRefValue> _action;

            public ActionInvoker(Testing.ProcessAction<TState, TRefValue> action)
            {
                _action = action;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public void Invoke(object state, ref TRefValue value)
            {
                _action((TState)state, ref value);
            }
        }

        [BurstCompile]
        private struct ProcessBatchJob : IJobParallelFor
        {
            [NativeDisableParallelForRestriction]
            public NativeArray<ProcessorEntry> Entries;
            [ReadOnly]
            public NativeArray<int> ProcessingOrder;
            [NativeDisableParallelForRestriction]
            public NativeArray<float> ExecutionCosts;
            public float DeltaTime;
            public int Count;

            public void Execute(int index)
            {
                // Schedule is given count, so this guard repeats the same bound.
                if (index >= Count) return;

                int entryIndex = ProcessingOrder[index];
                var entry = Entries[entryIndex];

                // Cost is the Euclidean length of the prediction vector; for example, (1,1,1,1)
                // gives 2.
                float executionCost = math.length(entry.PredictionData);
                ExecutionCosts[entryIndex] = executionCost;

                {
                    float4 improved = entry.PredictionData;
                    improved.y = executionCost;
                    // y stores the cost itself, while x moves 10% toward it: from 1 with cost 2, x
                    // becomes 1.1. z and w are not touched here.
                    improved.x = math.lerp(improved.x, executionCost, 0.1f);
                    entry.PredictionData = improved;
                    Entries[entryIndex] = entry;
                }
            }
        }

        [BurstCompile]
        private struct OptimizeProcessingOrderJob : IJob
        {
            public NativeArray<ProcessorEntry> Entries;
            public NativeArray<int> ProcessingOrder;
            public NativeArray<float> ExecutionCosts;
            public int Count;

            public void Execute()
            {
                // Insertion sort of the order array, ascending by cost. Only strictly greater
                // costs shift right, so entries with equal costs keep their previous relative
                // order.
                for (int i = 1; i < Count; ++i)
                {
                    int currentOrder = ProcessingOrder[i];
                    float currentCost = ExecutionCosts[currentOrder];
                    int j = i - 1;

                    while (j >= 0 && ExecutionCosts[ProcessingOrder[j]] > currentCost)
                    {
                        ProcessingOrder[j + 1] = ProcessingOrder[j];
                        --j;
                    }

                    ProcessingOrder[j + 1] = currentOrder;
                }

                for (int i = 0; i < Count; ++i)
                {
                    int entryIndex = ProcessingOrder[i];
                    var entry = Entries[entryIndex];
                    float4 predicted = entry.PredictionData;
                    // z records the normalized rank; with Count 4 the ranks are 0, 0.25, 0.5 and
                    // 0.75. This value feeds into the length-based cost on the next Process call.
                    predicted.z = (float)i / Count;
                    entry.PredictionData = predicted;
                    Entries[entryIndex] = entry;
                }
            }
        }
    }
}
