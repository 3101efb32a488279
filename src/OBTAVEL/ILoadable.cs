/*
 * A loadable item that can be iterated and disposed, reporting identifier, completion, progress
 * and a byte-progress string.
 */
using System;
using System.Collections;

namespace OBTAVEL
{
	public interface ILoadable : IEnumerable, IDisposable
	{
		string identifier { get; }
		bool isDone { get; }
		float progress { get; }
		string GetProgressBytesString();
	}
}
