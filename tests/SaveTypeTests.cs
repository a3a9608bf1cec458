/*
 * Each test builds components on a reset Engine, sets many of their fields to values other than
 * the defaults, passes them through RoundTrip and checks that the result is a new object with
 * equal values. RoundTrip writes with an ES2Writer into a MemoryStream, rewinds it and reads it
 * back with an ES2Reader through the same ES2Type.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

// The Easy Save 2 user types write an object into a stream and read it back field for field.
public class SaveTypeTests
{
    static T RoundTrip<T>(ES2Type type, T data)
    {
        var stream = new MemoryStream();
        type.Write(data, new ES2Writer(stream));
        // Without rewinding, the reader would start at the end of what was written.
        stream.Position = 0;
        // Read returns an object, so the cast gives the caller back the component type.
        return (T)type.Read(new ES2Reader(stream));
    }

    [Fact]
    public void LineRendererComesBackFieldForField()
    {
        Engine.Reset();
        var anchor = new GameObject("Anchor");
        var line = new GameObject("Line", typeof(LineRenderer)).GetComponent<LineRenderer>();
        line.startWidth = 0.5f;
        line.endWidth = 0.25f;
        line.widthMultiplier = 2f;
        line.startColor = Color.yellow;
        line.endColor = Color.blue;
        // One colour key and one alpha key, each compared key for key on the copy.
        line.colorGradient = new Gradient { colorKeys = new[] { new GradientColorKey(Color.green, 0.5f) }, alphaKeys = new[] { new GradientAlphaKey(0.3f, 1f) } };
        line.positionCount = 3;
        line.SetPositions(new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6), new Vector3(7, 8, 9) });
        line.loop = true;
        line.numCapVertices = 4;
        line.textureMode = LineTextureMode.Tile;
        line.alignment = LineAlignment.TransformZ;
        line.enabled = false;
        line.shadowCastingMode = ShadowCastingMode.TwoSided;
        line.material = new Material("Lit");
        // A null slot in materials must come back as null rather than drop out of the array.
        line.materials = new[] { new Material("A"), null };
        line.lightmapScaleOffset = new Vector4(1, 2, 3, 4);
        line.lightProbeUsage = LightProbeUsage.UseProxyVolume;
        // Both references point at objects outside the stream; the asserts expect the very same
        // anchor and transform back, not copies.
        line.lightProbeProxyVolumeOverride = anchor;
        line.probeAnchor = anchor.transform;
        line.reflectionProbeUsage = ReflectionProbeUsage.Simple;
        line.sortingLayerName = "Front";
        line.sortingOrder = 7;

        LineRenderer back = RoundTrip(new ES2UserType_UnityEngineLineRenderer(), line);

        // Read builds a fresh LineRenderer rather than returning the one that was written.
        Assert.NotSame(line, back);
        Assert.Equal((0.5f, 0.25f, 2f), (back.startWidth, back.endWidth, back.widthMultiplier));
        Assert.Equal((Color.yellow, Color.blue), (back.startColor, back.endColor));
        Assert.Equal(line.colorGradient.colorKeys, back.colorGradient.colorKeys);
        Assert.Equal(line.colorGradient.alphaKeys, back.colorGradient.alphaKeys);
        var positions = new Vector3[3];
        // GetPositions fills the array and returns the count, so both are checked.
        Assert.Equal(3, back.GetPositions(positions));
        Assert.Equal(new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6), new Vector3(7, 8, 9) }, positions);
        Assert.True(back.loop);
        Assert.Equal(4, back.numCapVertices);
        Assert.Equal((LineTextureMode.Tile, LineAlignment.TransformZ), (back.textureMode, back.alignment));
        Assert.False(back.enabled);
        Assert.Equal(ShadowCastingMode.TwoSided, back.shadowCastingMode);
        Assert.Equal("Lit", back.material.name);
        // Only material and materials were set, so the copy's sharedMaterial and sharedMaterials
        // are expected to stay null.
        Assert.Null(back.sharedMaterial);
        Assert.Equal("A", back.materials[0].name);
        Assert.Null(back.materials[1]);
        Assert.Null(back.sharedMaterials);
        Assert.Equal(new Vector4(1, 2, 3, 4), back.lightmapScaleOffset);
        Assert.Equal(LightProbeUsage.UseProxyVolume, back.lightProbeUsage);
        Assert.Same(anchor, back.lightProbeProxyVolumeOverride);
        Assert.Same(anchor.transform, back.probeAnchor);
        Assert.Equal(ReflectionProbeUsage.Simple, back.reflectionProbeUsage);
        Assert.Equal(("Front", 7), (back.sortingLayerName, back.sortingOrder));
    }

    [Fact]
    public void RectTransformAndTextComeBack()
    {
        Engine.Reset();
        var rect = new GameObject("Panel", typeof(RectTransform)).GetComponent<RectTransform>();
        // Two combined flags check that the whole HideFlags value survives, not just one bit.
        rect.hideFlags = HideFlags.HideInHierarchy | HideFlags.NotEditable;
        var text = new GameObject("Label", typeof(Text)).GetComponent<Text>();
        text.alignment = TextAnchor.MiddleRight;
        text.horizontalOverflow = HorizontalWrapMode.Overflow;
        text.verticalOverflow = VerticalWrapMode.Overflow;
        text.fontStyle = FontStyle.BoldAndItalic;
        text.hideFlags = HideFlags.DontSaveInEditor;

        RectTransform rectBack = RoundTrip(new ES2UserType_UnityEngineRectTransform(), rect);
        // Each component type has its own ES2UserType, and each round trip uses a stream of its
        // own.
        Text textBack = RoundTrip(new ES2UserType_UnityEngineUIText(), text);

        Assert.NotSame(rect, rectBack);
        Assert.Equal(rect.hideFlags, rectBack.hideFlags);
        Assert.NotSame(text, textBack);
        Assert.Equal((TextAnchor.MiddleRight, HorizontalWrapMode.Overflow, VerticalWrapMode.Overflow, FontStyle.BoldAndItalic, HideFlags.DontSaveInEditor),
            (textBack.alignment, textBack.horizontalOverflow, textBack.verticalOverflow, textBack.fontStyle, textBack.hideFlags));
    }
}
