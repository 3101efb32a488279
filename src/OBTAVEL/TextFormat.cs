/*
 * Text data formats, JSON or XML with one or several roots, byte-backed and serializable.
 */
using System.Xml.Serialization;
using UnityEngine;

namespace OBTAVEL
{
[System.Serializable]
public enum TextFormat : byte
{
	NotUsed = 0,

	JsonSingleRoot = 1,
	XmlSingleRoot = 2,

	Obsolete = 3,

	JsonSeveralRoot = 4,
	XmlSeveralRoot = 5
}
}
