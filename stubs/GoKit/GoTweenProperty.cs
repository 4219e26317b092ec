// Stand-in for GoKit's tween properties: a float or Vector3 field/property found by name via reflection.
using System;
using System.Reflection;
using UnityEngine;

internal class GoTweenProperty
{
    private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    private readonly string name;
    private readonly object value;
    private readonly bool relative;
    private PropertyInfo property;
    private FieldInfo field;
    private object start;
    private object end;

    public GoTweenProperty(string name, object value, bool relative)
    {
        this.name = name;
        this.value = value;
        this.relative = relative;
    }

    public void Prepare(object target)
    {
        Type type = target.GetType();
        property = type.GetProperty(name, Flags);
        if (property == null)
            field = type.GetField(name, Flags);
        if (property == null && field == null)
            throw new ArgumentException("GoTween: " + type.Name + " has no property " + name);
        start = property != null ? property.GetValue(target) : field.GetValue(target);
        if (!relative)
            end = value;
        else if (value is float)
            end = (float)start + (float)value;
        else
            end = (Vector3)start + (Vector3)value;
    }

    public void Apply(object target, float t)
    {
        object v;
        if (start is float)
            v = (float)start + ((float)end - (float)start) * t;
        else
            v = (Vector3)start + ((Vector3)end - (Vector3)start) * t;
        if (property != null)
            property.SetValue(target, v);
        else
            field.SetValue(target, v);
    }
}
