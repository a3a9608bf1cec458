/*
 * Saves and restores a LineRenderer through the save system's ES2Type hooks. Write sends its
 * width, color, geometry, rendering, lighting and sorting settings, then its point positions. Read
 * pulls the values back onto a component in the same order. The stream carries no field names, so
 * the two methods are tied only by sequence: any field added, removed or reordered in one must
 * change the same way in the other, or every later value is read as the wrong type. Read(reader)
 * gets or creates the component and passes it to Read(reader, c).
 */
using UnityEngine;
using UnityEngine.Rendering;

public class ES2UserType_UnityEngineLineRenderer : ES2Type
{
    public ES2UserType_UnityEngineLineRenderer() : base(typeof(LineRenderer))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        LineRenderer data = (LineRenderer)obj;
        writer.Write<float>(data.startWidth);
        writer.Write<float>(data.endWidth);
        writer.Write<float>(data.widthMultiplier);
        writer.Write<Color>(data.startColor);
        writer.Write<Color>(data.endColor);
        writer.Write<Gradient>(data.colorGradient);
        // positionCount is saved here and again as the length of the positions array at the end;
        // Read sets it first so the line has that many points before SetPositions fills them.
        writer.Write<int>(data.positionCount);
        writer.Write<bool>(data.useWorldSpace);
        writer.Write<bool>(data.loop);
        writer.Write<int>(data.numCornerVertices);
        writer.Write<int>(data.numCapVertices);
        writer.Write<LineTextureMode>(data.textureMode);
        writer.Write<LineAlignment>(data.alignment);
        writer.Write<bool>(data.enabled);
        writer.Write<ShadowCastingMode>(data.shadowCastingMode);
        writer.Write<bool>(data.receiveShadows);
        writer.Write<Material>(data.material);
        writer.Write<Material>(data.sharedMaterial);
        // The array properties go through the same Write call, but Read takes them back with
        // ReadArray, so these two entries are arrays in the stream.
        writer.Write<Material>(data.materials);
        writer.Write<Material>(data.sharedMaterials);
        writer.Write<int>(data.lightmapIndex);
        writer.Write<int>(data.realtimeLightmapIndex);
        writer.Write<Vector4>(data.lightmapScaleOffset);
        writer.Write<MotionVectorGenerationMode>(data.motionVectorGenerationMode);
        writer.Write<Vector4>(data.realtimeLightmapScaleOffset);
        writer.Write<LightProbeUsage>(data.lightProbeUsage);
        writer.Write<GameObject>(data.lightProbeProxyVolumeOverride);
        writer.Write<Transform>(data.probeAnchor);
        writer.Write<ReflectionProbeUsage>(data.reflectionProbeUsage);
        writer.Write<string>(data.sortingLayerName);
        writer.Write<int>(data.sortingLayerID);
        writer.Write<int>(data.sortingOrder);
        // These last four entries repeat values written above; Read consumes them at the same
        // positions, so they must stay in place to keep the stream aligned.
        writer.Write<Vector4>(data.lightmapScaleOffset);
        writer.Write<Transform>(data.probeAnchor);
        writer.Write<ShadowCastingMode>(data.shadowCastingMode);
        writer.Write<LightProbeUsage>(data.lightProbeUsage);
        // GetPositions fills a buffer the caller supplies, so the array is sized from
        // positionCount first.
        Vector3[] positions = new Vector3[data.positionCount];
        data.GetPositions(positions);
        writer.Write<Vector3>(positions);
    }

    public override object Read(ES2Reader reader)
    {
        // GetOrCreate comes from the base type; the overload below applies the loaded values.
        LineRenderer data = GetOrCreate<LineRenderer>();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        LineRenderer data = (LineRenderer)c;
        data.startWidth = reader.Read<float>();
        data.endWidth = reader.Read<float>();
        data.widthMultiplier = reader.Read<float>();
        data.startColor = reader.Read<Color>();
        data.endColor = reader.Read<Color>();
        data.colorGradient = reader.Read<Gradient>();
        // Set before SetPositions at the end, so the restored point count matches the array read
        // there.
        data.positionCount = reader.Read<int>();
        data.useWorldSpace = reader.Read<bool>();
        data.loop = reader.Read<bool>();
        data.numCornerVertices = reader.Read<int>();
        data.numCapVertices = reader.Read<int>();
        data.textureMode = reader.Read<LineTextureMode>();
        data.alignment = reader.Read<LineAlignment>();
        data.enabled = reader.Read<bool>();
        data.shadowCastingMode = reader.Read<ShadowCastingMode>();
        data.receiveShadows = reader.Read<bool>();
        data.material = reader.Read<Material>();
        data.sharedMaterial = reader.Read<Material>();
        data.materials = reader.ReadArray<Material>();
        data.sharedMaterials = reader.ReadArray<Material>();
        data.lightmapIndex = reader.Read<int>();
        data.realtimeLightmapIndex = reader.Read<int>();
        data.lightmapScaleOffset = reader.Read<Vector4>();
        data.motionVectorGenerationMode = reader.Read<MotionVectorGenerationMode>();
        data.realtimeLightmapScaleOffset = reader.Read<Vector4>();
        data.lightProbeUsage = reader.Read<LightProbeUsage>();
        data.lightProbeProxyVolumeOverride = reader.Read<GameObject>();
        data.probeAnchor = reader.Read<Transform>();
        data.reflectionProbeUsage = reader.Read<ReflectionProbeUsage>();
        data.sortingLayerName = reader.Read<string>();
        data.sortingLayerID = reader.Read<int>();
        data.sortingOrder = reader.Read<int>();
        data.lightmapScaleOffset = reader.Read<Vector4>();
        data.probeAnchor = reader.Read<Transform>();
        data.shadowCastingMode = reader.Read<ShadowCastingMode>();
        data.lightProbeUsage = reader.Read<LightProbeUsage>();
        data.SetPositions(reader.ReadArray<Vector3>());
    }
}
