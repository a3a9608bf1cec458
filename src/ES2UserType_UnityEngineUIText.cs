/*
 * Save-system handler for UI Text that keeps only its layout and style settings: alignment, both
 * overflow modes, font style and hideFlags. The text string, font and color are not written.
 */
using UnityEngine;
using UnityEngine.UI;

public class ES2UserType_UnityEngineUIText : ES2Type
{
    public ES2UserType_UnityEngineUIText() : base(typeof(Text))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        Text data = (Text)obj;
        writer.Write<TextAnchor>(data.alignment);
        writer.Write<HorizontalWrapMode>(data.horizontalOverflow);
        writer.Write<VerticalWrapMode>(data.verticalOverflow);
        writer.Write<FontStyle>(data.fontStyle);
        writer.Write<HideFlags>(data.hideFlags);
    }

    public override object Read(ES2Reader reader)
    {
        Text data = GetOrCreate<Text>();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        Text data = (Text)c;
        // Read must take the values in the exact order Write emits them, because the stream has no
        // field names.
        data.alignment = reader.Read<TextAnchor>();
        data.horizontalOverflow = reader.Read<HorizontalWrapMode>();
        data.verticalOverflow = reader.Read<VerticalWrapMode>();
        data.fontStyle = reader.Read<FontStyle>();
        data.hideFlags = reader.Read<HideFlags>();
    }
}
