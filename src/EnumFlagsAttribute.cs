/*
 * Marker attribute for fields and enum types, with no members.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum)]
public sealed class EnumFlagsAttribute : PropertyAttribute
{
}
