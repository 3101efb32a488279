using System;
using UnityEngine;
using System.Collections;
using OBTAVEL.SceneManagement;

namespace OBTAVEL {
	/// <summary>
	/// Wrapper for AsyncOperation with available status check when used as a member of a collection.
	/// </summary>
	public class LoadableAsyncOperation : ILoadable, IEnumerator {
		protected AsyncOperation operation;
		protected bool disposed;
		protected bool started;
		protected readonly string hashCode;

		public LoadableAsyncOperation(AsyncOperation operation) {
			// A null operation counts as finished, has an empty identifier and is never polled.
			if (operation == null) {
				disposed = true;
				hashCode = string.Empty;
				return;
			}
			this.operation = operation;
			hashCode = operation.GetHashCode().ToString();
		}

		public string identifier { get { return hashCode; } }
		public bool isDone { get { return disposed || operation.isDone; } }
		/// <summary>
		/// Reading this with a null operation throws, as nothing guards it.
		/// </summary>
		public float progress { get { return operation.progress; } }

		/// <summary>
		/// Specifies a callback function for AsyncOperation completing without adding it to collection for SceneLoader
		/// </summary>
		/// <param name="onComplete">Callback</param>
		public LoadableAsyncOperation OnComplete(Action<AsyncOperation> onComplete) {
			if (onComplete == null) throw new ArgumentNullException("onComplete");
			if (disposed) {
				// With no live operation the callback runs at once, receiving the operation as
				// stored, null when constructed with null.
				onComplete(operation);
				return this;
			}
			operation.completed += onComplete;
			return this;
		}

		/// <summary>
		/// Adds AsyncOperation to collection for loading on SceneLoader
		/// </summary>
		public LoadableAsyncOperation LoadForNextScene() {
			SceneLoaderBase.AddLoadable(this);
			return this;
		}

		/// <summary>
		/// The enumerator keeps yielding until the operation completes or is disposed.
		/// </summary>
		bool IEnumerator.MoveNext() {
			if (disposed || operation.isDone) return false;
			return true;
		}

		/// <summary>
		/// Only clears the disposed flag; it does not restart the operation.
		/// </summary>
		public void Reset() {
			disposed = false;
		}

		public void Dispose() {
			disposed = true;
		}

		public IEnumerator GetEnumerator() {
			return this;
		}

		object IEnumerator.Current { get { return null; } }
		string ILoadable.GetProgressBytesString() {
			return null;
		}
	}
}
