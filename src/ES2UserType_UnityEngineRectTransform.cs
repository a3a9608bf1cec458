/*
 * Save-system handler for RectTransform that stores only hideFlags: Write emits that one value and
 * Read applies it to an existing or new component, so position, size and anchors are not saved by
 * it.
 */
using UnityEngine;

public class ES2UserType_UnityEngineRectTransform : ES2Type
{
    public ES2UserType_UnityEngineRectTransform() : base(typeof(RectTransform))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        RectTransform data = (RectTransform)obj;
        writer.Write<HideFlags>(data.hideFlags);
    }

    public override object Read(ES2Reader reader)
    {
        RectTransform data = GetOrCreate<RectTransform>();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        RectTransform data = (RectTransform)c;
        data.hideFlags = reader.Read<HideFlags>();
    }
}
