// Replacement for Easy Save: ES3 keeps keys in one JSON file; ES2Writer and ES2Reader write and
// read values in order through a binary stream for the ES2Type user types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine;

public static class ES3
{
    // The save file, in the working directory unless set.
    public static string path = "SaveFile.es3";

    static Dictionary<string, JsonElement> ReadFile()
    {
        return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
    }

    public static void Save<T>(string key, T value)
    {
        var keys = ReadFile();
        keys[key] = JsonSerializer.SerializeToElement(value);
        File.WriteAllText(path, JsonSerializer.Serialize(keys));
    }

    public static T Load<T>(string key, T defaultValue)
    {
        return ReadFile().TryGetValue(key, out JsonElement value) ? value.Deserialize<T>() : defaultValue;
    }

    public static void DeleteKey(string key)
    {
        var keys = ReadFile();
        if (keys.Remove(key))
        {
            File.WriteAllText(path, JsonSerializer.Serialize(keys));
        }
    }
}

public abstract class ES2Type
{
    public readonly Type type;

    protected ES2Type(Type type)
    {
        this.type = type;
    }

    public abstract void Write(object obj, ES2Writer writer);
    public abstract object Read(ES2Reader reader);
    public abstract void Read(ES2Reader reader, object c);

    protected T GetOrCreate<T>() where T : Component
    {
        return new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
    }
}

public class ES2Writer
{
    readonly BinaryWriter writer;

    public ES2Writer(Stream stream)
    {
        writer = new BinaryWriter(stream, Encoding.UTF8, true);
    }

    public void Write<T>(T[] values)
    {
        writer.Write(values == null ? -1 : values.Length);
        foreach (T value in values ?? new T[0])
        {
            Write(value);
        }
    }

    // An engine object is written by its name.
    public void Write<T>(T value)
    {
        switch (value)
        {
            case Enum e: writer.Write(Convert.ToInt32(e)); break;
            case int i: writer.Write(i); break;
            case float f: writer.Write(f); break;
            case bool b: writer.Write(b); break;
            case Color c: Write(c.r); Write(c.g); Write(c.b); Write(c.a); break;
            case Vector2 v: Write(v.x); Write(v.y); break;
            case Vector3 v: Write(v.x); Write(v.y); Write(v.z); break;
            case Vector4 v: Write(v.x); Write(v.y); Write(v.z); Write(v.w); break;
            case GradientColorKey k: Write(k.color); Write(k.time); break;
            case GradientAlphaKey k: Write(k.alpha); Write(k.time); break;
            case Gradient g: Write(g.colorKeys); Write(g.alphaKeys); break;
            default:
                string text = value is UnityEngine.Object o ? (o ? o.name : null) : value as string;
                writer.Write(text != null);
                if (text != null)
                {
                    writer.Write(text);
                }
                break;
        }
    }
}

public class ES2Reader
{
    readonly BinaryReader reader;

    public ES2Reader(Stream stream)
    {
        reader = new BinaryReader(stream, Encoding.UTF8, true);
    }

    public T[] ReadArray<T>()
    {
        int length = reader.ReadInt32();
        if (length < 0)
        {
            return null;
        }
        var values = new T[length];
        for (int i = 0; i < length; i++)
        {
            values[i] = Read<T>();
        }
        return values;
    }

    // An engine object is read back as the live GameObject or Transform of its name, or a new
    // Material of that name.
    public T Read<T>()
    {
        Type t = typeof(T);
        object value;
        if (t.IsEnum) value = Enum.ToObject(t, reader.ReadInt32());
        else if (t == typeof(int)) value = reader.ReadInt32();
        else if (t == typeof(float)) value = reader.ReadSingle();
        else if (t == typeof(bool)) value = reader.ReadBoolean();
        else if (t == typeof(Color)) value = new Color(Read<float>(), Read<float>(), Read<float>(), Read<float>());
        else if (t == typeof(Vector2)) value = new Vector2(Read<float>(), Read<float>());
        else if (t == typeof(Vector3)) value = new Vector3(Read<float>(), Read<float>(), Read<float>());
        else if (t == typeof(Vector4)) value = new Vector4(Read<float>(), Read<float>(), Read<float>(), Read<float>());
        else if (t == typeof(GradientColorKey)) value = new GradientColorKey(Read<Color>(), Read<float>());
        else if (t == typeof(GradientAlphaKey)) value = new GradientAlphaKey(Read<float>(), Read<float>());
        else if (t == typeof(Gradient)) value = new Gradient { colorKeys = ReadArray<GradientColorKey>(), alphaKeys = ReadArray<GradientAlphaKey>() };
        else
        {
            string text = reader.ReadBoolean() ? reader.ReadString() : null;
            if (text == null || t == typeof(string)) value = text;
            else if (t == typeof(Material)) value = new Material(text);
            else if (t == typeof(Transform)) value = GameObject.Find(text)?.transform;
            else value = GameObject.Find(text);
        }
        return (T)value;
    }
}
