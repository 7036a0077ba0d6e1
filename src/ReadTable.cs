/*
 * Loads tab-separated text tables named Settings/<name>.txt and turns each row into an object by
 * reflection. GetText prefers a file under the resource write path, falls back to a loaded
 * TextAsset, and strips double quotes. Read<T> passes the lines to ReadAllLineData, which builds a
 * Dictionary keyed by the first column, while ReadArray<T> keeps one object per row. ReadLine maps
 * consecutive columns onto the fields of the row type, and ParseStruct converts each cell. The
 * static curTableName, curLine and curIndex are updated during parsing so ParseStruct can say
 * where a cell failed.
 */
using System.Reflection;
using System.Collections;
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 读取 .txt 表的工具类
/// </summary>
public class ReadTable
{
    // 是否使用外置表格
    private const bool useExternalTable = true;

    // 当前表名
    public static string curTableName = "";

    //记录出错时的行数
    public static int curLine = 0;

    //记录出错时的某个字段
    public static int curIndex = 0;

    // 读单值表
    public static T Read<T>(string tableName)
    {
        Type type = typeof(T);


        // Compares generic definitions, so any Dictionary<,> passes whatever its type arguments.
        if (!type.IsGenericType || !type.GetGenericTypeDefinition().Equals(typeof(Dictionary<object, object>).GetGenericTypeDefinition()))
        {
            throw new FormatException("目前只支持Dictionary<>类型 来读表，如果你要用数组型表格，情调用 ReadArray<>");
        }

        string tableContext = GetText(tableName);
        // Splitting on '\n' alone leaves a '\r' at the end of the last cell of each line when the
        // file uses CRLF endings.
        var lines = tableContext.Split("\n"[0]);

        return ReadAllLineData<T>(lines);
    }

    // 读表数组
    public static T[] ReadArray<T>(string tableName)
    {
        string textData = GetText(tableName);
        List<T> dataList = new List<T>();

        Type type = typeof(T);

        string[] lineData = textData.Split("\n"[0]);
        int _lineCou = lineData.Length - 1;
        curLine = 1;
        for (int i = 1; i <= _lineCou; i++)
        {
            curLine++;
            string[] data = lineData[i].Split("\t"[0]);
            // Rows with an empty first cell are skipped, including the empty piece after a final
            // newline.
            if (data[0] == "")
            {
                continue;
            }
            dataList.Add((T)ReadLine(type, data));
        }

        return dataList.ToArray();
    }

    /// <summary>
    /// 获取表的文本 
    /// 热更的情况下，获取路径 更新路径表格
    /// 原始路径 表格
    /// </summary>
    public static string GetText(string tableName)
    {
        tableName = "Settings/" + tableName;
        curTableName = tableName;

        string lines = null;

        try
        {
            // A table in the write path takes precedence over the one loaded through
            // ResourceManager.
            if (File.Exists(ResourceManager.GetResourceWritePath() + tableName + ".txt"))
            {
                lines = File.ReadAllText(ResourceManager.GetResourceWritePath() + tableName + ".txt");
            }
            else
            {
                lines = ResourceManager.Load<TextAsset>(tableName, false).text;
            }
        }
        catch (Exception ex)
        {
            // Any load failure is rethrown as a NullReferenceException carrying the table name.
            throw new NullReferenceException("表格 " + tableName + " 不存在  " + ex.Message);
        }

        if (lines == null)
        {
            throw new NullReferenceException("表格 " + tableName + " 不存在");
        }

        // All double quotes are removed, so no cell can keep a literal quote character.
        string tableText = lines.Replace("\"", "");

        return tableText;
    }
    #region 解析

    /// <summary>
    /// 解析结构体
    /// </summary>
    private static object ParseStruct(Type t, string data)
    {
        try
        {
            // Enum cells: blank gives 0, a number gives that int, anything else is parsed as a
            // member name.
            if (t.IsEnum)
            {
                if (data.Trim() == "")
                {
                    return 0;
                }
                else
                {
                    int numericValue;
                    if (int.TryParse(data, out numericValue))
                    {
                        return numericValue;
                    }
                    else
                    {
                        return Enum.Parse(t, data);
                    }

                }
            }

            // Types whose name starts with "NULL" yield true without reading the cell.
            if (t.Name.Substring(0, 4) == "NULL")
                return true;

            if (t.Equals(typeof(string)))
                return data.Trim();

            // A blank cell gives an empty array for array types and null for the rest.
            if (data.Trim() == "" || data.Trim() == null)
            {
                if (t.IsArray)
                    return Array.CreateInstance(t.GetElementType(), 0);
                return null;
            }

            if (t.IsPrimitive)
            {
                if (t.Equals(typeof(int)))
                    return int.Parse(data);
                if (t.Equals(typeof(uint)))
                    return uint.Parse(data);
                // Only float and double use the invariant culture, so "1.5" parses in any locale;
                // the integer types use the current culture.
                if (t.Equals(typeof(float)))
                    return float.Parse(data, CultureInfo.InvariantCulture);
                if (t.Equals(typeof(double)))
                    return double.Parse(data, CultureInfo.InvariantCulture);
                if (t.Equals(typeof(long)))
                    return long.Parse(data);
                if (t.Equals(typeof(ulong)))
                    return ulong.Parse(data);
                // Only "FALSE", "false" and "0" give false here; "False" or "no" give true.
                if (t.Equals(typeof(bool)))
                    if (data == "" || data == "FALSE" || data == "false" || data == "0")
                        return false;
                    else
                        return true;
                if (t.Equals(typeof(byte)))
                    return byte.Parse(data);
                if (t.Equals(typeof(sbyte)))
                    return sbyte.Parse(data);
                if (t.Equals(typeof(short)))
                    return short.Parse(data);
                if (t.Equals(typeof(ushort)))
                    return ushort.Parse(data);
                if (t.Equals(typeof(char)))
                    return char.Parse(data);
                return null;
            }

            if (t.IsArray)
            {
                Type belementType = t.GetElementType();
                // Array cells are split on ';' and each piece is parsed as the element type, e.g.
                // "1;2;3" for int[] gives {1,2,3}.
                string[] ss = data.Split(';');

                Array elements = Array.CreateInstance(belementType, ss.Length);

                for (int i = 0; i < elements.Length; ++i)
                    elements.SetValue(ParseStruct(belementType, ss[i]), i);
                return elements;
            }

            if (t.Equals(typeof(Vector3)))
            {
                if (data.Trim() == "")
                {
                    return Vector3.zero;
                }
                // Accepts "(1,2,3)" or "1,2,3"; the brackets are dropped before splitting on
                // commas.
                string[] ss = data.Replace("(", "").Replace(")", "").Split(',');      //(1,2,3)  1,2,3

                return new Vector3(float.Parse(ss[0], CultureInfo.InvariantCulture), float.Parse(ss[1], CultureInfo.InvariantCulture), float.Parse(ss[2], CultureInfo.InvariantCulture));
            }

            if (t.Equals(typeof(Vector2)))
            {
                if (data.Trim() == "")
                {
                    return Vector2.zero;
                }
                string[] ss = data.Replace("(", "").Replace(")", "").Split(',');      //(1,2)  1,2

                return new Vector2(float.Parse(ss[0], CultureInfo.InvariantCulture), float.Parse(ss[1], CultureInfo.InvariantCulture));
            }
            return null;
        }
        catch
        {
            // Any failure in this method is rethrown with the table name, the column index, the
            // line number, the type name and the raw cell.
            throw new NullReferenceException(curTableName + " 表格式错误[" + curIndex + "," + curLine + "]:" + t.Name + data);
        }
    }

    /// <summary>
    /// 读取一行表格数据 ，会递归的解析成类，数组 等特殊结构
    /// </summary>
    static object ReadLine(Type t, string[] data)
    {
        int index = 0;
        return ReadLine(t, data, ref index);
    }

    /// <summary>
    /// 读取一行表格数据 ，会递归的解析成类，数组 等特殊结构
    /// </summary>
    static object ReadLine(Type t, string[] data, ref int index)
    {
        //使用反射生成数据
        object instance = FormatterServices.GetUninitializedObject(t);
        //状态设置为 public 与 非public instance
        BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.SetField;
        // Columns are assigned in the order GetFields returns the fields, and the shared ref index
        // carries the column position through the recursion.
        foreach (var fi in t.GetFields(flags))
        {
            //跳过下一个
            if (fi.Name.Contains("TAB_END"))
            {
                // A field whose name contains "TAB_END" stops reading, so it and all later fields
                // keep default values (no constructor has run).
                break;
            }
            curIndex = index;

            //是子类，则递归
            if (fi.FieldType.IsClass && fi.FieldType != typeof(string) && !fi.FieldType.IsArray)
            {
                //递归子类
                fi.SetValue(instance, ReadLine(fi.FieldType, data, ref index));
                if (index >= data.Length)
                {
                    break;
                }
            }
            else
            {
                //解析结构
                fi.SetValue(instance, ParseStruct(fi.FieldType, data[index]));
                //下一个
                index++;
                // When the row runs out of cells, the remaining fields keep default values.
                if (index >= data.Length)
                {
                    //跳出关键代码
                    break;
                }
            }
        }
        return instance;
    }
    #endregion

    /// <summary>
    /// 注意 Dictionary<int, T> 与 Dictionary<int, IList<T>> 这两种类型
    /// common.txt 即Text的读取需要考虑头类型为string
    /// </summary>
    public static T ReadAllLineData<T>(string[] lineArray)
    {
        Type dictionaryType = typeof(T);

        if (!dictionaryType.IsGenericType || !dictionaryType.GetGenericTypeDefinition().Equals(typeof(Dictionary<object, object>).GetGenericTypeDefinition()))
        {
            throw new FormatException("目前只支持Dictionary<>类型 来读表");
        }
        Type[] typeArguments = dictionaryType.GetGenericArguments();

        //第一行是配置格式。
        int lineCou = lineArray.Length - 1;

        //这里转换成 IDictionary，是因为IDictionary是Dictionary<,> 的基类
        IDictionary dictionary = Activator.CreateInstance(dictionaryType) as IDictionary;

        curLine = 1;

        for (int i = 1; i <= lineCou; i++)
        {
            curLine++;

            string[] lineData = lineArray[i].Split("\t"[0]);

            //判断该行是否合法
            if (lineData[0].Trim() == "")
                continue;

            //解析键值
            curIndex = 0;
            // The key comes from the first column; ReadLine below also starts at column 0, so the
            // first field of the value receives the key cell too.
            object key = ParseStruct(typeArguments[0], lineData[0]);

            // 判断数值数据是否为列表形式的数据
            if (typeArguments[1].IsGenericType)
            {
                // 建立列表
                IList value = Activator.CreateInstance(typeArguments[1]) as IList;
                object preValue = ReadLine(typeArguments[1].GetGenericArguments()[0], lineData);

                if (!dictionary.Contains(key))
                {
                    value.Add(preValue);
                    dictionary[key] = value;
                }
                else
                {
                    (dictionary[key] as IList).Add(preValue);
                }
            }
            else
            {
                //递归解析类型
                object value = ReadLine(typeArguments[1], lineData);
                if (dictionary.Contains(key))
                {
                    // For non-list values a repeated key is rejected.
                    throw new FormatException("键不能重复:  " + key);
                }
                dictionary[key] = value;
            }

        }

        return (T)dictionary;
    }
}
