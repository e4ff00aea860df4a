/*
 * Gathers static helpers for bytes, files and text tables. Integers are packed to and from four
 * little-endian bytes, objects become Deflate-compressed BinaryFormatter data and back, files are
 * read as GB2312, and files are written as UTF-8. Table loading works in two steps: ReadTable
 * splits '|'-separated lines and hands each row to ParseData, which fills a new T's public string,
 * int and float properties by position using ConvertUtils. ParseDataToList instead returns
 * comma-split rows as raw strings.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.Remoting.Lifetime;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.IO.Compression;

public class MemoryTools : MonoBehaviour
{
    /// <summary>
    /// Writes the lowest byte first, so 0x01020304 gives {0x04, 0x03, 0x02, 0x01}. Masking each
    /// byte before the shift keeps only that byte, even for negative values.
    /// </summary>
    public static byte[] IntToByte(int i)//整型转byte数组
    {
        byte[] bb = new byte[4];
        bb[0] = (byte)(0xFF & i);
        bb[1] = (byte)((0xFF00 & i) >> 8);
        bb[2] = (byte)((0xFF0000 & i) >> 16);
        bb[3] = (byte)((0xFF000000 & i) >> 24);
        return bb;
    }
    /// <summary>  
    /// 转换为字符串  
    /// </summary>  
    public static string ToString(byte[] bytes, int index, int length)
    {
        string str = string.Empty;

        str = System.Text.Encoding.UTF8.GetString(bytes, index, length);

        return str;
    }

    /// <summary>
    /// This is the inverse of IntToByte: {0x04, 0x03, 0x02, 0x01} gives 0x01020304. It reads only
    /// bytes 0 to 3, so the array needs at least four elements. A top byte of 0x80 or more gives a
    /// negative int.
    /// </summary>
    public static int BytesToInt(byte[] bytes)
    {
        int num = 0;

        int num1 = bytes[0] & 0xFF;
        int num2 = bytes[1] & 0xFF;
        int num3 = bytes[2] & 0xFF;
        int num4 = bytes[3] & 0xFF;
        num2 <<= 8;
        num3 <<= 16;
        num4 <<= 24;
        num = num1 | num2 | num3 | num4;

        return num;
    }

    //byte数组转结构体  
    public static object BytesToStruct(byte[] bytes, Type strcutType)
    {
        return null;
    }

    /// <summary>
    /// 整型转字符串
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    public static string IntToString(int a)
    {
        StringBuilder sb = new StringBuilder();

        int temp = a >> 0 & 0xff;
        sb.Append(temp + ".");

        temp = a >> 8 & 0xff;
        sb.Append(temp + ".");

        temp = a >> 16 & 0xff;
        sb.Append(temp + ".");

        temp = a >> 24 & 0xff;
        sb.Append(temp);

        return sb.ToString();
    }

    // 将str复制到剪切板
    public static void CopyText(string str)
    {
        // Unity's TextEditor copies its own text, so content is set before OnFocus and Copy.
        TextEditor editor = new TextEditor();
        editor.content = new GUIContent(str);
        editor.OnFocus();
        editor.Copy();
    }



    /// <summary>
    /// Convert a byte array to an Object
    /// </summary>
    /// <param name="bytes">A Byte array</param>
    /// <returns>An object</returns>
    ///         
    public static object BytesToObject(byte[] bytes)
    {
        if (bytes == null)
            return null;

        // Expects data made by ObjectToBytes. The bytes are Deflate-decompressed and then read by
        // BinaryFormatter, so data not produced that way makes Deserialize throw.
        MemoryStream stream = new MemoryStream(bytes);
        stream.Seek(0, SeekOrigin.Begin);
        DeflateStream compressionStream = new DeflateStream(stream, CompressionMode.Decompress, true);

        object obj = null;
        BinaryFormatter formatter = new BinaryFormatter();
        obj = formatter.Deserialize(compressionStream);

        return obj;
    }

    /// <summary>
    /// Convert an object to a Byte array
    /// </summary>
    /// <param name="obj">The object to convert</param>
    /// <returns>A byte array</returns>
    public static byte[] ObjectToBytes(object obj)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            IFormatter formatter = new BinaryFormatter();
            // The DeflateStream must be disposed before the buffer is read, because disposing
            // writes out the last compressed block. leaveOpen true keeps ms usable for that read.
            using (DeflateStream compressionStream = new DeflateStream(ms, CompressionMode.Compress, true))
                formatter.Serialize(compressionStream, obj);
            // GetBuffer returns the stream's internal array, whose length can exceed the number of
            // bytes written.
            return ms.GetBuffer();
        }
    }

    /// <summary>
    /// 读取文件
    /// </summary>
    /// <param name="path"></param>
    public static string ReadFile(string path)
    {
        string result = string.Empty;
        // Reads as GB2312 and rebuilds the text line by line, so \r\n endings become \n and every
        // line, including the last, ends with \n. An empty file gives an empty string.
        StreamReader sr = new StreamReader(path, Encoding.GetEncoding("GB2312"));
        sr.BaseStream.Seek(0, SeekOrigin.Begin);

        result = string.Empty;
        string line = sr.ReadLine();
        while (line != null)
        {
            result += line + "\n";
            line = sr.ReadLine();
        }
        sr.Dispose();
        sr.Close();

        return result;
    }

    public static void WriteFile(string path, string str)
    {
        // A new file is created with File.CreateText, which writes UTF-8 without a byte order
        // mark. An existing file is overwritten (append false) with Encoding.UTF8, which writes
        // one.
        if (!File.Exists(path))
        {
            // Runs before File.CreateText, which throws if the target folder does not exist.
            PathsTool.CreateFileDir(path);

            //创建文件
            StreamWriter sw = File.CreateText(path);

            //将字符串写入文件中
            sw.Write(str);

            //关闭文件资源
            sw.Close();
            return;
        }

        StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8);
        writer.Write(str);
        writer.Flush();
        writer.Close();
    }

    public static void ChangeFile(string path)
    {

    }

    public static bool IsXiaoXie(char c)
    {
        // Returns true for any Unicode lowercase letter, not only a to z.
        if (char.IsLower(c))
            return true;

        return false;
    }

    public static int GetAppearTimes(string str1, string str2)
    {
        int n = 0;
        // Counts non-overlapping matches by cutting str1 after each one, so "aaaa" with "aa" gives
        // 2, not 3.
        while (str1.IndexOf(str2) >= 0)
        {
            str1 = str1.Substring(str1.IndexOf(str2) + str2.Length);
            n++;
        }
        return n;
    }

    public static string FirstToUpper(string str)
    {
        string result = str;
        string chart = str;

        // Changes only ASCII a to z, by subtracting 32, so "car" becomes "Car". str must be
        // non-empty because str[0] is read.
        if (str[0] >= 'a' && str[0] <= 'z')
        {
            chart = ((char)(str[0] - 32)).ToString();

            str = str.Remove(0, 1);

            result = str.Insert(0, chart);
        }

        return result;
    }

    public static List<T> ReadTable<T>(string content) where T : new()
    {
        List<T> list = new List<T>();

        using (StringReader sr = new StringReader(content))
        {
            string val = sr.ReadLine();
            while (val != null)
            {
                // Blank lines are skipped and produce no row.
                if (string.IsNullOrEmpty(val))
                {
                    val = sr.ReadLine();
                    continue;
                }

                T item = new T();

                // Splits on | and keeps empty entries, so column positions stay fixed: "1||2.5"
                // gives three values with an empty middle one.
                string[] values = val.Split(new string[] { "|" }, StringSplitOptions.None);
                ParseData(item, values);
                list.Add(item);

                val = sr.ReadLine();
            }
        }

        return list;
    }

    public static void ParseData<T>(T item, string[] values)
    {
        // Values are matched to properties by position, in the order GetProperties returns, which
        // .NET does not guarantee to follow declaration order. Properties of other types are
        // skipped but still use up a value. Extra values are ignored, and missing values leave
        // later properties untouched.
        PropertyInfo[] properties = item.GetType().GetProperties();

        if (properties != null && properties.Length > 0)
        {
            for (int i = 0; i < properties.Length; i++)
            {
                var property = properties[i];

                if (i >= values.Length)
                    break;

                if (property.PropertyType == typeof(string))
                    property.SetValue(item, values[i], null);
                if (property.PropertyType == typeof(int))
                    property.SetValue(item, ConvertUtils.ToInt32(values[i]), null);
                if (property.PropertyType == typeof(float))
                    property.SetValue(item, ConvertUtils.ToSingle(values[i]), null);
            }
        }
    }

    public static void ParseData<T>(T item, List<string> values)
    {
        // Uses the same mapping as the array overload, for rows such as those from
        // ParseDataToList.
        PropertyInfo[] properties = item.GetType().GetProperties();

        if (properties != null && properties.Length > 0)
        {
            for (int i = 0; i < properties.Length; i++)
            {
                var property = properties[i];

                if (i >= values.Count)
                    break;

                if (property.PropertyType == typeof(string))
                    property.SetValue(item, values[i], null);

                if (property.PropertyType == typeof(int))
                    property.SetValue(item, ConvertUtils.ToInt32(values[i]), null);

                if (property.PropertyType == typeof(float))
                    property.SetValue(item, ConvertUtils.ToSingle(values[i]), null);
            }
        }
    }

    public static List<List<string>> ParseDataToList(string str, int startIndex)
    {
        // Removing \r first makes \r\n files split the same way as \n files.
        str = str.Replace("\r", string.Empty);

        List<List<string>> result = new List<List<string>>();

        string[] lines = str.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (i <= startIndex - 1)
                continue;

            string[] temp = lines[i].Split(',');
            List<string> lineList = new List<string>(temp);
            // The first column is dropped from every kept row, so "7,a,b" becomes ["a","b"]. A
            // trailing newline leaves a final empty line, which becomes an empty row.
            lineList.RemoveAt(0);
            result.Add(lineList);
        }

        return result;
    }

    /// <summary>
    /// These fields hold the byte sizes of ushort, int and byte: 2, 4 and 1.
    /// </summary>
    public static ushort UShort_Scale = 2;                 // ushort占用字节数量

    public static ushort Int32_Scale = 4;                  // 32位整型占用字节数量

    public static ushort Byte_Scale = 1;                   // byte占用字节数量
}
