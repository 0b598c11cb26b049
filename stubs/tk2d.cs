// Stand-in for 2D Toolkit's text, sprite and button components: they hold what they would draw.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";

    /// <summary>Would rebuild the text's mesh; nothing is drawn here.</summary>
    public void Commit() { }
}

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;
    public Vector3 scale = new Vector3(1, 1, 1);

    public void SetSprite(string name) => spriteName = name;
}

/// <summary>The component a button carries; its clicks reach handlers as SendMessage(handler, item).</summary>
public class tk2dUIItem : MonoBehaviour { }
