/// <summary>
/// Spawns a single instance of its prefab, first removing any previous instance, and passes its
/// mission id to a MissionPicker on that instance if there is one. RemoveObject removes the current
/// instance.
/// </summary>
public class MissionEntrySpawnDelegate : ObjectSpawnerDelegate
{
    public string missionId;
    public SchemeObject prefab;

    SchemeObject objectInstance;

    public override void Spawn()
    {

        if (objectInstance) objectInstance.Remove();

        objectInstance = prefab.Instantiate(position, rotation, this);

        MissionPicker missionPicker = objectInstance.GetComponent<MissionPicker>();

        if (missionPicker)
        {
            missionPicker.missionId = missionId;
        }

    }

    public override void RemoveObject()
    {
        if (objectInstance) objectInstance.Remove();
    }

}
