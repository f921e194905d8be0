/*
 * Loads a row class's XML table once through reflection and keeps it as a static id-to-row map for
 * each T. LoadData reads the resource path from T's static fileName field, makes one T per element
 * child of the root, and sets each attribute onto the property of the same name. It gets the
 * values from Parse, which recurses into list items and dictionary halves. A missing table or id
 * property logs an error and leaves the map empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// A config table: the rows of the XML at the row class's static fileName (under Resources), keyed by
/// their id, loaded on first use of dataMap. Each row is an element whose attributes are the row's
/// properties; lists are written "a,b,c", dictionaries "key:value,key:value".
/// </summary>
public class ConfigDataT<T> where T : ConfigDataT<T>, new()
{
    /// <summary>
    /// As a static field of a generic class it exists once per closed type T and is filled before
    /// that type's first use.
    /// </summary>
    public static Dictionary<int, T> dataMap = LoadData();

    private static Dictionary<int, T> LoadData()
    {
        Dictionary<int, T> map = new Dictionary<int, T>();
        FieldInfo file = typeof(T).GetField("fileName", BindingFlags.Public | BindingFlags.Static);
        string path = file != null ? (string)file.GetValue(null) : null;
        TextAsset text = path != null ? Resources.Load<TextAsset>(path) : null;
        PropertyInfo idInfo = typeof(T).GetProperty("id");
        if (text == null || idInfo == null)
        {
            Logger.Error("ConfigDataT: no table for " + typeof(T).Name + " at " + path);
            return map;
        }
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(text.text);
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            if (node.NodeType != XmlNodeType.Element)
                continue;
            T row = new T();
            foreach (XmlAttribute attr in node.Attributes)
            {
                PropertyInfo info = typeof(T).GetProperty(attr.Name);
                if (info == null)
                    Logger.Error("ConfigDataT: " + typeof(T).Name + " has no " + attr.Name);
                else
                    info.SetValue(row, Parse(info.PropertyType, attr.Value));
            }
            // A later row with the same id replaces the earlier one, and the id property must hold
            // an int, since it is unboxed as one.
            map[(int)idInfo.GetValue(row)] = row;
        }
        return map;
    }

    private static object Parse(Type type, string value)
    {
        if (type == typeof(string))
            return value;
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(type);
            foreach (string item in Items(value))
                list.Add(Parse(type.GetGenericArguments()[0], item));
            return list;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            System.Collections.IDictionary dic = (System.Collections.IDictionary)Activator.CreateInstance(type);
            Type[] args = type.GetGenericArguments();
            foreach (string item in Items(value))
            {
                int split = item.IndexOf(':');
                // Only the first ':' splits an item, so "3:a:b" gives key 3 and the value "a:b".
                dic[Parse(args[0], item.Substring(0, split))] = Parse(args[1], item.Substring(split + 1));
            }
            return dic;
        }
        // The invariant culture makes "1.5" parse as 1.5 for a float whatever the device locale.
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    private static string[] Items(string value)
    {
        // An empty attribute gives an empty list or dictionary instead of one item parsed from an
        // empty string.
        return value.Length == 0 ? new string[0] : value.Split(',');
    }
}
