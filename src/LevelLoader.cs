using System.Collections.Generic;
using UnityEngine;
using YamlDotNet.Serialization;

/// <summary>
/// Reads mission id's YAML file, the TextAsset Levels/Level{id}/level{id}, into a level.
/// </summary>
public class LevelLoader
{
    public level Load(int id)
    {
        TextAsset file = Resources.Load<TextAsset>("Levels/Level" + id + "/level" + id);
        return new DeserializerBuilder().Build().Deserialize<level>(file.text);
    }
}

/// <summary>
/// A mission: type 0 has no lid, 1 one lid. Positions are in asset pixels of the 1368x768 view,
/// y counted down from the top.
/// </summary>
public class level
{
    public int id;
    public int type;
    public level_view front = new level_view();
    public level_view left = new level_view();
    public level_view rear = new level_view();
    public level_view right = new level_view();
    public level_view top = new level_view();
    public int[] wires_under_lid;
    public int[] screws_under_lid;
    public int[] lights_under_lid;
}

public class level_view
{
    public List<button_srews> bs = new List<button_srews>();
    public List<button_wires> bw = new List<button_wires>();
    public List<light> lights = new List<light>();
}

public class button_srews
{
    public int id;
    public Vector2 position;
}

public class button_wires
{
    public int id;
    public Vector2 position;
    public float voltage;
}

public class light
{
    public int id;
    public Vector2 position;
}
