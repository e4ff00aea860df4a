/*
 * Static helpers for text files: create-or-append, create-or-overwrite, delete and load. The root
 * folder comes from `Path`, which depends on the platform. Overloads that take a folder and a file
 * name join them with "//" and then follow the same steps as the full-path forms. Some writers
 * catch exceptions and only log them, while the encoding overwrite, delete and load let exceptions
 * reach the caller.
 */
using System;
using System.IO;
using System.Text;

using UnityEngine;

public class FileManager : MonoBehaviour
{
    public static bool fileProblem = false;

    /// <summary>
    /// On Android this returns `persistentDataPath`; on every other platform it returns `dataPath`.
    /// </summary>
    public static string Path
    {
        get
        { 
			if (Application.platform == RuntimePlatform.Android)
			{
                return Application.persistentDataPath;
			}
			else
			{
                return Application.dataPath;
			}
        }
        // The setter discards whatever is assigned, so `Path` always reflects the current
        // platform.
        set
        {

        }
    }

    //! 创建并写入配置表格文件
    public static void createORwriteConfigFile(string path, string name, string info)
    {
        StreamWriter sw;
        FileInfo t = new FileInfo(path + "//" + name);
        // An existing file is appended to, so repeated calls add one line each rather than
        // replacing the content.
        if (!t.Exists)
        {
            sw = t.CreateText();
        }
        else
        {
            sw = t.AppendText();
        }
        // `Close` flushes the writer; without it, buffered text might not be written to the file.
        sw.WriteLine(info);
        sw.Close();
        sw.Dispose();
    }

    public static void createOrOverwriteFile(string path, string name, string info)
    {
        createOrOverwriteFile(path+"//"+name, info);
    }

    //! 创建文件。写信息.
    public static void createOrOverwriteFile(string fullpath, string info)
    {
        // Any failure is caught and logged with a fixed message, so the caller gets no result or
        // exception to act on.
        try
        {
            StreamWriter sw;
            FileInfo t = new FileInfo(fullpath);
            if (t.Exists)
            {
                // The old file is deleted first so the new text replaces its content instead of
                // being added after it.
                File.Delete(fullpath);
            }

            sw = t.CreateText();
            
            sw.WriteLine(info);
            sw.Close();
            sw.Dispose();
        }
        catch (System.Exception err)
        {
            UnityEngine.Debug.LogError("System.Exception");
        }
    }

    //! 创建文件。写信息.
    public static void createOrOverwriteFile(string fullpath, string info, System.Text.Encoding encode)
    {
        FileInfo t = new FileInfo(fullpath);
        if (t.Exists)
        {
            File.Delete(fullpath);
        }

        // No try/catch here, so I/O errors from the delete or the write reach the caller.
        File.WriteAllText(fullpath, info, encode);
    }

    public static void createOrAppendFile(string fullpath, string info)
    {
        try
        {
            StreamWriter sw;
            FileInfo t = new FileInfo(fullpath);
            if (t.Exists)
            {
                sw = t.AppendText();
            }
            else
            {
                sw = t.CreateText();
            }

            sw.WriteLine(info);
            sw.Close();
            sw.Dispose();
        }
        catch (System.Exception err)
        {
            fileProblem = false;
            UnityEngine.Debug.LogError("System.Exception");
        }
    }

    public static void DeleteFile(string path, string name)
    {
        File.Delete(path + "//" + name);
    }

    public static string LoadFile(string path, string name)
    {
        return LoadFile(path + "//" + name);
    }

    //! 读取文件内容
    public static string LoadFile(string fullpath)
    {
        FileInfo t = new FileInfo(fullpath);
        if (!t.Exists)
        {
            // A missing file yields the literal "error" rather than null, so callers must compare
            // against this text to detect absence.
            return "error";
        }

        StreamReader sr = null;
        sr = File.OpenText(fullpath);
        string infoConnect = string.Empty;
        string infoOneLine;
        // `ReadLine` strips line endings and lines are joined with no separator, so a file holding
        // "a", "b" on two lines loads as "ab".
        while ((infoOneLine = sr.ReadLine()) != null)
        {
            infoConnect += infoOneLine;
        }
        sr.Close();
        sr.Dispose();
        return infoConnect;
    }
}
