/*
 * Turns CSV text into typed objects. ParseData fills an object's public properties by reflection,
 * giving each cell to the property at the same position. LoadAndAnalyse reads a text asset from
 * Resources, skips three header lines and builds one T per remaining line through that type's own
 * Init. The two ParseData overloads differ on blank cells: the list version leaves the property
 * untouched, while the array version writes a default. Every method is static and no state is
 * shared.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class CSVTools
{
    /// <summary>
    /// 解析归类
    /// </summary>
    public static void ParseData<T>(T item, IList<string> values)
    {
        // Properties come from the runtime type of item, so item must not be null. Cell i goes to
        // property i, in the order GetProperties returns them.
        var props = item.GetType().GetProperties();
        if (props != null && props.Length > 0)
        {
            for (var i = 0; i < props.Length; i++)
            {
                var prop = props[i];
                if (i >= values.Count)
                    break;
                // A blank cell is skipped here, so the property keeps its current value and the
                // branches below only ever see non-empty text in this overload.
                if (string.IsNullOrEmpty(values[i]))
                    continue;

                // Only string, int, bool, float and enum properties are set. Enums go through
                // Enum.Parse, which takes a member name or number, matches case-sensitively and
                // throws ArgumentException on an unknown name. Any other type is left unset and an
                // error is logged.
                if (prop.PropertyType == typeof(string))
                    prop.SetValue(item, string.IsNullOrEmpty(values[i]) ? null : values[i], null);
                else if (prop.PropertyType == typeof(int))
                    prop.SetValue(item, string.IsNullOrEmpty(values[i]) ? 0 : values[i].ToInt32(), null);
                else if (prop.PropertyType == typeof(bool))
                    prop.SetValue(item, string.IsNullOrEmpty(values[i]) ? false : values[i].ToBool(), null);
                else if (prop.PropertyType == typeof(float))
                    prop.SetValue(item, string.IsNullOrEmpty(values[i]) ? 0 : values[i].ToSingle(), null);
                else if (prop.PropertyType.IsEnum)
                    prop.SetValue(item, string.IsNullOrEmpty(values[i]) ? 0 : System.Enum.Parse(prop.PropertyType, values[i]), null);
                else
                    UnityEngine.Debug.LogError(prop.PropertyType.IsEnum);
            }
        }
    }

    /// <summary>
    /// Uses the same positional mapping as the list overload, but a blank cell overwrites the
    /// property: a string becomes null, int and float become 0, and bool becomes false.
    /// </summary>
    public static void ParseData<T>(T item, string[] values)
    {
        var props = item.GetType().GetProperties();
        if (props != null && props.Length > 0)
        {
            for (var i = 0; i < props.Length; i++)
            {
                var prop = props[i];
                // Stops at the first property with no matching cell; with five properties and
                // three cells, only the first three are set.
                if (i >= values.Length)
                    break;

                if (prop.PropertyType == typeof(string))
                    prop.SetValue(item, string.IsNullOrEmpty(values[i]) ? null : values[i], null);
                else if (prop.PropertyType == typeof(int))
                    prop.SetValue(item, string.IsNullOrEmpty(values[i]) ? 0 : values[i].ToInt32(), null);
                else if (prop.PropertyType == typeof(bool))
                    prop.SetValue(item, string.IsNullOrEmpty(values[i]) ? false : values[i].ToBool(), null);
                else if (prop.PropertyType == typeof(float))
                    prop.SetValue(item, string.IsNullOrEmpty(values[i]) ? 0 : values[i].ToSingle(), null);
                else if (prop.PropertyType.IsEnum)
                    prop.SetValue(item, string.IsNullOrEmpty(values[i]) ? 0 : System.Enum.Parse(prop.PropertyType, values[i]), null);
                else
                    UnityEngine.Debug.LogError(prop.PropertyType);
            }
        }
    }
    /// <summary>
    /// Returns one T per data line of the text asset at _fileName, a path inside a Resources
    /// folder.
    /// </summary>
    public static IList<T> LoadAndAnalyse<T>(string _fileName) where T : IClassInit<T>, new()
    {
        // A missing asset makes Resources.Load return null, and reading text on the next line then
        // throws NullReferenceException.
        var textAsset = UnityEngine.Resources.Load<UnityEngine.TextAsset>(_fileName);
        //直接读取文件
        string[] lines = textAsset.text.Split('\n');
        UnityEngine.Resources.UnloadAsset(textAsset);

        // A file of exactly three lines passes this check but yields an empty list.
        if (lines.Length < 3)
            throw new System.Exception(textAsset.name + " CSV Format Error!!");
        IList<T> objList = new List<T>();

        for (var i = 3; i < lines.Length; i++)
        {
            if (string.IsNullOrEmpty(lines[i]))
                continue;
            // Split only removed '\n', so the '\r' of CRLF files is trimmed here. Init fills the
            // new T and returns it, which is what gets added.
            objList.Add(new T().Init(lines[i].TrimEnd('\r')));
        }
        return objList;
    }
}
