/*
 * Clone casts the result of Copy, which walks the object graph recursively. A value is returned
 * unchanged when it is a value type, a string or a Unity object. Arrays and lists get new
 * containers holding copied elements. Other objects get a new instance whose fields are copied one
 * by one.
 */
using System;
using System.Collections;
using System.Reflection;

namespace solrezo
{
    /// <summary>
    /// Deep copy of a data model by reflection: lists, arrays and nested models are copied; values,
    /// strings and engine objects (sprites) are shared.
    /// </summary>
    public static class ObjectCopier
    {
        public static T Clone<T>(T source)
        {
            return (T)Copy(source);
        }

        private static object Copy(object source)
        {
            if (source == null)
            {
                return null;
            }
            Type type = source.GetType();
            if (type.IsValueType || source is string || source is UnityEngine.Object)
            {
                return source;
            }
            if (source is Array array)
            {
                // Array.Clone keeps the length and element type; each slot is then replaced by its
                // own copy.
                Array arrayCopy = (Array)array.Clone();
                for (int i = 0; i < arrayCopy.Length; i++)
                {
                    arrayCopy.SetValue(Copy(array.GetValue(i)), i);
                }
                return arrayCopy;
            }
            // Passing true lets a non-public parameterless constructor be used. A type without a
            // parameterless constructor makes this call throw.
            object copy = Activator.CreateInstance(type, true);
            if (source is IList list)
            {
                foreach (object element in list)
                {
                    ((IList)copy).Add(Copy(element));
                }
                return copy;
            }
            // DeclaredOnly returns only the fields declared on each type, so climbing BaseType
            // also reaches private fields of base classes.
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(copy, Copy(field.GetValue(source)));
                }
            }
            return copy;
        }
    }
}
