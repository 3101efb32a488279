/*
 * Contract for objects that create and destroy an external link.
 */
using UnityEngine;

namespace OBTAVEL
{
public interface IExternalLinkBuilder
{
	void CreateLink ();
	void DestroyLink ();
}
}
