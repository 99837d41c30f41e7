/*
 * Tracks the hero's position as block index, road name, progress, direction and line. StartInfo
 * converts this data to and from XML and checks whether it is in range. StartInfoReserver fills
 * the block and road from movement-state events, and fills progress, line and direction from the
 * hero's movement on every physics step. Listeners receive the reserver through the static
 * onDestroy event when it is destroyed.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

[Serializable]
public class StartInfo
{
    public int blockId;
    public string roadName;
    public float progress;
    public int direction;
    public int line;

    public string Serialize()
    {
        // XmlSerializer writes the public fields. Deseralize reverses this and throws on text that
        // is not a serialized StartInfo.
        XmlSerializer serializer = new XmlSerializer(GetType());
        StringWriter writer = new StringWriter();
        serializer.Serialize(writer, this);
        return writer.ToString();
    }

    public static StartInfo Deseralize(string data)
    {
        var reader = new StringReader(data);
        var serializer = new XmlSerializer(typeof(StartInfo));
        return (StartInfo)serializer.Deserialize(reader);
    }

    /// <summary>
    /// Valid only with a block id of 0 or more, a road name, progress within 0..1, a nonzero direction,
    /// and line 0, 1 or 2.
    /// </summary>
    public bool IsValid()
    {
        return blockId >= 0 &&
                !string.IsNullOrEmpty(roadName) &&
                progress >= 0 && progress <= 1 &&
                direction != 0 &&
                line >= 0 && line < 3;
    }
}

public class StartInfoReserver : MonoBehaviour
{
    public Hero hero;
    public CameraController cameraController;

    public StartInfo info;

    /// <summary>
    /// Raised from OnDestroy with the reserver, so listeners can read its last info; the empty
    /// default handler means raising it needs no null check.
    /// </summary>
    public static event Action<StartInfoReserver> onDestroy = _ => { };

    // Use this for initialization
    void Start()
    {
        Hero.Find().movementState.onBlockChange += HandleMovementonBlockChange;
        Hero.Find().movementState.onRoadChange += HandleMovementonRoadChange;
        // The start block and road were set before this subscribed.
        HandleMovementonBlockChange(Hero.Find().movementState, null, Hero.Find().movementState.block);
        HandleMovementonRoadChange(Hero.Find().movementState);
    }

    void FixedUpdate()
    {
        if (hero)
        {
            info.progress = hero.movement.progress;
            info.line = hero.movement.line;
            info.direction = (int)hero.movement.direction;
        }
    }

    void HandleMovementonRoadChange(MovementState obj)
    {
        info.roadName = obj.road.name;
    }

    void HandleMovementonBlockChange(MovementState arg1, Block arg2, Block arg3)
    {
        info.blockId = WorldEditor.Find().GetWorldBlockAtPoint(arg3.position).indexInWorld;
    }

    void OnDestroy()
    {
        onDestroy(this);
    }
}
