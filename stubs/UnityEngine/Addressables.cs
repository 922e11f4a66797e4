// Stand-in of UnityEngine.AddressableAssets / UnityEngine.ResourceManagement: labels are folders contentPath/<Label>/; loads complete on the next frame, continuations on the frame loop's thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;

namespace UnityEngine.ResourceManagement.ResourceLocations
{
    public interface IResourceLocation
    {
        string InternalId { get; }
    }
    internal sealed class FileLocation : IResourceLocation
    {
        public string InternalId { get; set; }
        public string PrimaryKey { get; set; }
        public override string ToString() => PrimaryKey;
    }
}

namespace UnityEngine.ResourceManagement.ResourceProviders { }
namespace UnityEngine.AddressableAssets.ResourceLocators { }

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    internal class Op
    {
        internal AsyncOperationStatus status;
        internal bool done, released;
        internal object result;
        internal readonly List<Op> dependencies = new List<Op>();
        internal readonly List<Action> completedCalls = new List<Action>();
        internal Func<object> work;
        internal virtual void SetResult(object r) { }
        internal void Complete()
        {
            if (done) return;
            try { result = work?.Invoke(); status = AsyncOperationStatus.Succeeded; }
            catch (Exception e) { status = AsyncOperationStatus.Failed; Debug.LogException(e); }
            foreach (var d in dependencies) { d.done = true; d.status = status; }
            done = true;
            SetResult(result);
            var calls = completedCalls.ToList(); completedCalls.Clear();
            foreach (var c in calls) { try { c(); } catch (Exception e) { World.Report(e); } }
        }
    }

    internal sealed class Op<T> : Op
    {
        internal readonly TaskCompletionSource<T> tcs = new TaskCompletionSource<T>();
        internal override void SetResult(object r) => tcs.TrySetResult(r is T t ? t : default);
    }

    public struct AsyncOperationHandle : IEquatable<AsyncOperationHandle>
    {
        internal readonly Op op;
        internal AsyncOperationHandle(Op op) { this.op = op; }
        public bool IsDone => op != null && op.done;
        /// <summary>
        /// In this stub the value is only ever 0 before completion and 1 after, unlike
        /// Addressables, which reports progress in between.
        /// </summary>
        public float PercentComplete => op == null ? 0f : op.done ? 1f : 0f;
        public void GetDependencies(List<AsyncOperationHandle> deps) { deps.Clear(); if (op != null) deps.AddRange(op.dependencies.Select(d => new AsyncOperationHandle(d))); }
        public bool Equals(AsyncOperationHandle o) => op == o.op;
        public override bool Equals(object o) => o is AsyncOperationHandle h && Equals(h);
        public override int GetHashCode() => op?.GetHashCode() ?? 0;
    }

    public struct AsyncOperationHandle<TObject> : IEquatable<AsyncOperationHandle<TObject>>
    {
        internal readonly Op<TObject> op;
        internal AsyncOperationHandle(Op<TObject> op) { this.op = op; }
        public bool IsDone => op != null && op.done;
        public AsyncOperationStatus Status => op?.status ?? AsyncOperationStatus.None;
        public TObject Result => op != null && op.result is TObject t ? t : default;
        public Task<TObject> Task => op.tcs.Task;
        public bool IsValid() => op != null && !op.released;
        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add { var h = this; UnityEngine.AddressableAssets.Addressables.WhenDone(op, () => value(h)); }
            // Removing a Completed handler does nothing in this stub, so a handler once added
            // still runs; Addressables takes it off the operation.
            remove { }
        }
        public static implicit operator AsyncOperationHandle(AsyncOperationHandle<TObject> h) => new AsyncOperationHandle(h.op);
        public bool Equals(AsyncOperationHandle<TObject> o) => op == o.op;
        public override bool Equals(object o) => o is AsyncOperationHandle<TObject> h && Equals(h);
        public override int GetHashCode() => op?.GetHashCode() ?? 0;
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        static readonly List<Op> pending = new List<Op>();
        static readonly List<Action> deferred = new List<Action>();

        internal static void ResetState() { pending.Clear(); deferred.Clear(); }
        public static ResourceManagement.ResourceManager ResourceManager { get; } = new ResourceManagement.ResourceManager();

        /// <summary>Completed handlers run on a later frame (also when added to a finished handle).</summary>
        internal static void WhenDone(Op op, Action call)
        {
            if (op == null) return;
            if (op.done) deferred.Add(call); else op.completedCalls.Add(call);
        }

        internal static void ProcessPending()
        {
            var ops = pending.ToList(); pending.Clear();
            foreach (var op in ops) op.Complete();
            var calls = deferred.ToList(); deferred.Clear();
            foreach (var c in calls) { try { c(); } catch (Exception e) { World.Report(e); } }
        }

        static AsyncOperationHandle<T> Start<T>(Func<object> work, int dependencyCount = 0)
        {
            var op = new Op<T> { work = work };
            for (int i = 0; i < dependencyCount; i++) op.dependencies.Add(new Op());
            pending.Add(op);
            return new AsyncOperationHandle<T>(op);
        }

        static string KeyOf(object key) => key is IEnumerable<object> e && !(key is string) ? e.FirstOrDefault()?.ToString() : key?.ToString();

        static List<IResourceLocation> Locate(object key)
        {
            var label = KeyOf(key);
            var dir = string.IsNullOrEmpty(label) ? null : Path.Combine(Engine.ContentPath, label);
            if (dir == null || !Directory.Exists(dir)) return new List<IResourceLocation>();
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Where(f => !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (IResourceLocation)new FileLocation { InternalId = f, PrimaryKey = Path.GetFileNameWithoutExtension(f) })
                .ToList();
        }

        static Object LoadFile(string path, Type type)
        {
            var name = Path.GetFileNameWithoutExtension(path);
            foreach (var kv in Engine.AssetLoaders)
                if (type.IsAssignableFrom(kv.Key) || kv.Key == type) { var a = kv.Value(path); if (a != null) { if (string.IsNullOrEmpty(a.name)) a.name = name; return a; } }
            var ext = Path.GetExtension(path).ToLowerInvariant();
            if ((ext == ".json" || ext == ".txt") && type.IsAssignableFrom(typeof(TextAsset)))
                return new TextAsset(File.ReadAllText(path)) { name = name };
            return Engine.BlankAsset(type == typeof(object) ? typeof(Object) : type, name);
        }

        /// <summary>
        /// The type argument is ignored in this stub, so every file in the label folder is listed;
        /// Addressables returns only locations whose assets match the type.
        /// </summary>
        public static AsyncOperationHandle<IList<IResourceLocation>> LoadResourceLocationsAsync(object key, Type type = null)
        {
            var found = Locate(key);
            return Start<IList<IResourceLocation>>(() => found);
        }

        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(object key, Action<TObject> callback)
            => LoadAssetsAsync(Locate(key), callback);
        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(IList<IResourceLocation> locations, Action<TObject> callback)
        {
            var locs = locations.ToList();
            return Start<IList<TObject>>(() =>
            {
                var list = new List<TObject>();
                foreach (var l in locs)
                    if (LoadFile(l.InternalId, typeof(TObject)) is TObject t) { list.Add(t); callback?.Invoke(t); }
                return (IList<TObject>)list;
            }, locs.Count);
        }

        /// <summary>
        /// In this stub Release only flags the operation: IsValid turns false, Result still gives
        /// the loaded object and nothing is unloaded. Addressables lowers the reference count and
        /// invalidates the handle.
        /// </summary>
        public static void Release(AsyncOperationHandle handle) { if (handle.op != null) handle.op.released = true; }
        public static void Release<TObject>(AsyncOperationHandle<TObject> handle) { if (handle.op != null) handle.op.released = true; }
    }
}

namespace UnityEngine.ResourceManagement
{
    public class ResourceManager
    {
        /// <summary>
        /// In this stub errorMsg is ignored, so the operation always succeeds; in Addressables a
        /// non-null errorMsg makes it fail.
        /// </summary>
        public AsyncOperationHandle<TObject> CreateCompletedOperation<TObject>(TObject result, string errorMsg) => CompletedOperation(result);
        /// <summary>A handle already done with the result (its Completed handlers run on a later frame).</summary>
        internal static AsyncOperationHandle<TObject> CompletedOperation<TObject>(TObject result)
        {
            var op = new Op<TObject> { work = () => result };
            op.Complete();
            return new AsyncOperationHandle<TObject>(op);
        }
    }
}
