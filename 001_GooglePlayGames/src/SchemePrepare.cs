using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Готовит схемы для отображения в миссии. 
/// </summary>
public class SchemePrepare : MonoBehaviour, IMissionListener
{
    /// <summary>
    /// Ссылка на миссию, определяющая текст доступных в ней схем
    /// </summary>
    public Mission mission;

    /// <summary>
    /// Список объектов схем, которые используются в процессе работы миссии
    /// </summary>
    private List<GameObject> schemes = new List<GameObject>();

    /// <summary>
    /// Текущая секвенция для блоков.
    /// </summary>
    private BlockIdDependendSequence sequence;

    void Start()
    {
        if(!mission)
        {
            mission = GetComponent<Mission>();
        }

        // Subscribes to the mission's events directly instead of through AddListener.
        mission.onStart += OnMissionStart;
        mission.onEnded += OnMissionEnded;

        sequence = GetComponent<BlockIdDependendSequence>();
    }

    /// <summary>
    /// Предварительно создает объекты схем, если это необходимо
    /// </summary>
    /// <param name="sender"></param>
    public void OnMissionStart(Mission sender)
    {
        // Spawning runs only when the list is empty, so restarts reuse the same objects.
        if(schemes.Count == 0)
        {
            SpawnSchemes();
        }
    }


    public void OnMisssionUpdate(Mission sender, float deltaTime)
    {

    }

    /// <summary>
    /// Удаляет предварительно созданные схемы.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="success"></param>
    public void OnMissionEnded(Mission sender, bool success)
    {
        // Удаляем наллы из списка схем
        schemes.RemoveAll(e => e == null);

        if(schemes.Count != 0)
        {            
            RemoveSchemes();
        }
    }
    /// <summary>
    /// Создает объекты для последующей генерации, помещет их в список схем.
    /// </summary>
    private void SpawnSchemes()
    {
        foreach(WorldBlockScheme block in sequence.blocks)
        {
            string schemeName = block.schemeName;
            int id = block.blockId;

            // A missing SchemeManager on the block throws here; a missing scheme name is only
            // skipped.
            var definition = WorldEditor.Find().blocks[id].instance.GetComponentInChildren<SchemeManager>();
            BlockScheme scheme = definition.schemes.Find(e => e.name == schemeName);
            if (scheme)
            {
                // Each object is taken from the pool and pushed straight back inactive, so it sits
                // preloaded in the pool.
                GameObject schemeObject = SceneResources.Pop(scheme.gameObject, Vector3.zero, Quaternion.identity);                
                schemes.Add(schemeObject);
                SceneResources.Push(schemeObject);
                schemeObject.SetActive(false);
            }
        }
    }

    private void RemoveSchemes()
    {
        for (int i = 0; i < schemes.Count; i++)
        {
            Destroy(schemes[i].gameObject);
        }
        schemes.Clear();
    }
}
