// Stand-in for UniTask (Cysharp.Threading.Tasks): no .NET build of it is served, and the Unity package runs on the
// engine's player loop. Here a UniTask wraps a Task; waits are checked in the engine stand-in's frame loop, and
// continuations run where they complete, on the frame loop's thread.
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks.CompilerServices;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public enum PlayerLoopTiming
    {
        Initialization,
        EarlyUpdate,
        FixedUpdate,
        PreUpdate,
        Update,
        PreLateUpdate,
        PostLateUpdate
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        private readonly Task _task;

        internal UniTask(Task task) => _task = task;

        public static UniTask CompletedTask => default;

        public static UniTask<T> FromResult<T>(T value) => new(Task.FromResult(value));

        public ConfiguredTaskAwaitable.ConfiguredTaskAwaiter GetAwaiter() =>
            (_task ?? Task.CompletedTask).ConfigureAwait(false).GetAwaiter();

        /// <summary>Completes in the first frame in which the predicate holds.</summary>
        public static UniTask WaitUntil(Func<bool> predicate, PlayerLoopTiming timing = PlayerLoopTiming.Update,
            CancellationToken cancellationToken = default)
        {
            var source = new TaskCompletionSource<bool>();
            // The timing argument is ignored: every wait is checked after the frame's Update
            // calls, unlike UniTask, which checks it in the chosen player-loop phase.
            Engine.Waits.Add(() =>
            {
                if (cancellationToken.IsCancellationRequested) return source.TrySetCanceled(cancellationToken) || true;
                try
                {
                    if (!predicate()) return false;
                    source.TrySetResult(true);
                }
                catch (Exception e)
                {
                    source.TrySetException(e);
                }

                return true;
            });
            return new UniTask(source.Task);
        }

        /// <summary>Completes in the first frame at which the delay has passed, in scaled time unless told to ignore it.</summary>
        public static UniTask Delay(TimeSpan delayTimeSpan, bool ignoreTimeScale = false,
            PlayerLoopTiming delayTiming = PlayerLoopTiming.Update, CancellationToken cancellationToken = default)
        {
            var seconds = (float)delayTimeSpan.TotalSeconds;
            var end = (ignoreTimeScale ? Time.unscaledTime : Time.time) + seconds;
            return WaitUntil(() => (ignoreTimeScale ? Time.unscaledTime : Time.time) >= end, delayTiming, cancellationToken);
        }

        /// <summary>Runs on without being awaited; an exception goes to Debug.LogException.</summary>
        public void Forget() => _task?.ContinueWith(t => Debug.LogException(t.Exception?.InnerException),
            TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        private readonly Task<T> _task;

        internal UniTask(Task<T> task) => _task = task;

        public ConfiguredTaskAwaitable<T>.ConfiguredTaskAwaiter GetAwaiter() =>
            (_task ?? Task.FromResult(default(T))).ConfigureAwait(false).GetAwaiter();
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskVoidMethodBuilder))]
    public readonly struct UniTaskVoid
    {
        /// <summary>An async UniTaskVoid logs its exception by itself; nothing is left to do.</summary>
        public void Forget() { }
    }

    public static class UnityAsyncExtensions
    {
        public static UniTask<UnityEngine.Object> ToUniTask(this ResourceRequest request) => UniTask.FromResult(request.asset);
    }
}

namespace Cysharp.Threading.Tasks.CompilerServices
{
    public struct AsyncUniTaskMethodBuilder
    {
        private AsyncTaskMethodBuilder _builder;

        public static AsyncUniTaskMethodBuilder Create() => new() { _builder = AsyncTaskMethodBuilder.Create() };

        public UniTask Task => new(_builder.Task);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine =>
            _builder.Start(ref stateMachine);

        public void SetStateMachine(IAsyncStateMachine stateMachine) => _builder.SetStateMachine(stateMachine);

        public void SetResult() => _builder.SetResult();

        public void SetException(Exception exception) => _builder.SetException(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine =>
            _builder.AwaitOnCompleted(ref awaiter, ref stateMachine);

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine =>
            _builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
    }

    public struct AsyncUniTaskMethodBuilder<T>
    {
        private AsyncTaskMethodBuilder<T> _builder;

        public static AsyncUniTaskMethodBuilder<T> Create() => new() { _builder = AsyncTaskMethodBuilder<T>.Create() };

        public UniTask<T> Task => new(_builder.Task);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine =>
            _builder.Start(ref stateMachine);

        public void SetStateMachine(IAsyncStateMachine stateMachine) => _builder.SetStateMachine(stateMachine);

        public void SetResult(T result) => _builder.SetResult(result);

        public void SetException(Exception exception) => _builder.SetException(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine =>
            _builder.AwaitOnCompleted(ref awaiter, ref stateMachine);

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine =>
            _builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
    }

    public struct AsyncUniTaskVoidMethodBuilder
    {
        private AsyncTaskMethodBuilder _builder;

        public static AsyncUniTaskVoidMethodBuilder Create() => new() { _builder = AsyncTaskMethodBuilder.Create() };

        public UniTaskVoid Task => default;

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine =>
            _builder.Start(ref stateMachine);

        public void SetStateMachine(IAsyncStateMachine stateMachine) => _builder.SetStateMachine(stateMachine);

        public void SetResult() => _builder.SetResult();

        public void SetException(Exception exception)
        {
            // A cancellation is logged as well, unlike UniTask, whose scheduler by default ignores
            // an OperationCanceledException thrown from an async UniTaskVoid.
            Debug.LogException(exception);
            _builder.SetResult();
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine =>
            _builder.AwaitOnCompleted(ref awaiter, ref stateMachine);

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine =>
            _builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
    }
}
