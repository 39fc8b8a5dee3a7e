using UnityEngine;

/// <summary>
/// One button or light as LevelPrototype builds it. A struct: list entries are copied out,
/// changed and written back.
/// </summary>
public struct buttons_dataholder
{
    public int id;
    public int type;
    public int view;
    public Vector2 position;
    public bool is_used;
    public int under_lid;
    public float voltage;
    public GameObject obj;
}

public struct view_resource
{
    public int view_id;
    public GameObject view_obj;
}

/// <summary>
/// The background (defalt) and overlay textures of a view in one lid state.
/// </summary>
public struct view_textures
{
    public Texture2D defalt;
    public Texture2D overlay;
}

public struct view_textures_container
{
    public view_textures defalt;
    public view_textures unlid;
}
