/*
 * Joins a parent folder and a relative asset path into a forward-slash path, and creates the
 * folder a file path needs.
 */
using UnityEngine;
using System.IO;

public class PathsTool {

    public const string AssetBundlePath = "AssetBundle/";
    public const string EffectPath = "Effect/";
    public const string ModelPath = "Model/";
    public const string MaterialsPath = "Material/";




    public static string Platform = "Android/";

    /// <summary>
    /// A leading slash or backslash is stripped so Path.Combine does not treat assetPath as rooted
    /// and drop parent. For example, ("AssetBundle/", "\\Model\\a") gives "AssetBundle/Model/a".
    /// </summary>
    public static string AssetPath2FullPath(string parent, string assetPath) {
        //去除assetPath最開始的下線 
        string SubjectPath = string.Empty;
        if (assetPath.StartsWith("\\") || assetPath.StartsWith("/"))
        {
            assetPath = assetPath.Substring(1);
        }
        SubjectPath = Path.Combine(parent, assetPath);
        //在路徑中 把\\替換成/
        SubjectPath = SubjectPath.Replace('\\', '/');
        return SubjectPath;
    }

    public static string Path2Url(string parent, string assetPath) {

        string SubjectPath = AssetPath2FullPath(parent,assetPath);
        return SubjectPath;
    }

    public static void CreateFileDir(string path) {

        // Everything before the last platform separator is the folder. A path with no separator
        // makes LastIndexOf return -1, and Substring then throws.
        string parent = path.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar));

        if (!Directory.Exists(parent))
            Directory.CreateDirectory(parent);
    }
}
