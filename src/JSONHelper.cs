/*
 * Lets JsonUtility handle top-level arrays by placing them in a one-field Items wrapper.
 */
using System;
using UnityEngine;

/// <summary>
/// JSONArray Serializing and DeSerializing
/// </summary>
public static class JsonHelper
{
    static readonly string helperFormat = @"{{ ""Items"": {0}}}";


    public static T[] FromJson<T>(string json)
    {
        // The builder is shared through GameUtils, so its length is reset before use; the doubled
        // braces in helperFormat produce literal braces.
        GameUtils.tempStringBuilder.Length = 0;
        GameUtils.tempStringBuilder.AppendFormat(helperFormat, json);
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(GameUtils.tempStringBuilder.ToString());
        return wrapper.Items;
    }

    /// <summary>
    /// The output keeps the {"Items": ...} wrapper, so it is not the bare array FromJson expects.
    /// </summary>
    public static string ToJson<T>(T[] array)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return JsonUtility.ToJson(wrapper);
    }

    public static string ToJson<T>(T[] array, bool prettyPrint)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return JsonUtility.ToJson(wrapper, prettyPrint);
    }

    [Serializable]
    private class Wrapper<T>
    {
        public T[] Items;
    }
}
