/*
 * Property attribute holding a base type, set only through its constructor.
 */
using System;
using UnityEngine;

public class DropdownSubtypesOf : PropertyAttribute
{
    public DropdownSubtypesOf(Type baseType)
    {
        BaseType = baseType;
    }

    public Type BaseType { get; private set; }
}
