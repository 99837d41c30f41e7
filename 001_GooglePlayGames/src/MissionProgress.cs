using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Представляет сценарий обьектов, которые вызываются по мере прохождения миссии
/// </summary>
public class MissionProgress : MonoBehaviour, IMissionListener
{
    /// <summary>
    /// Прогресс для определенного вида блока :
    /// id - Идентификатор блока, 0 - 3 если блоки первого уровня
    /// </summary>
    [Serializable]
    public class SchemeProgress
    {
        public int blockID;
        public float progress;
        public string scheme = string.Empty;

        /// <summary>
        /// Tab-separated as block id, scheme name, progress; FromString reads back the same order.
        /// </summary>
        public override string ToString()
        {
            return blockID + "\t" + scheme + "\t" + progress;
        }

        /// <summary>
        /// Lines that do not split into exactly three fields return null; a bad number in a
        /// well-formed line throws from Convert.
        /// </summary>
        public static SchemeProgress FromString(string s)
        {
            string[] data = s.Split('\t');
            if(data.Length == 3)
            {
                int id = Convert.ToInt32(data[0]);
                string schemeName = data[1];
                float progress = (float)Convert.ToDouble(data[2]);
                return new SchemeProgress() { blockID = id, scheme = schemeName, progress = progress };
            }

            return null;
        }
    }
    /// <summary>
    /// Сценарий связанный с этой миссией
    /// </summary>
    public Mission mission;
    /// <summary>
    /// Количество блоков на которое расчитана данная миссия. По умолчанию 1
    /// </summary>
    public int blocksCount = 1;
    /// <summary>
    /// Колиество блоков в паре хотябы один должен присутствовать
    /// </summary>
    public int blocks = 0;
    /// <summary>
    /// Строчный файл данных из которого можно сгенерироавть схему данных.
    /// Используется дизайнерами для заполнения схемы прогресса.
    /// </summary>
    /// <seealso cref="GetSchemeList()"/>
    public TextAsset data;

    /// <summary>
    /// Текущий прогресс
    /// </summary>
    private float progress = 0;
    /// <summary>
    /// Схема данных о количестве проигранных блоках определенного типа.
    /// </summary>
    public List<SchemeProgress> schemeProgresData;

    void Start()
    {
        mission.AddListener(this);
    }

    /// <summary>
    /// Полностью сбрасывает прогресс. Инициирует прогресс на основе прошлых данных
    /// </summary>
    /// <param name="sender"></param>
    public void OnMissionStart(Mission sender)
    {
        progress = 0;
        // Subscribes on every start and OnMissionEnded unsubscribes, so a start without a matching
        // end adds the handler a second time.
        Hero.Find().movementState.onBlockChange+= HandleMovementonBlockChange;
    }
    /// <summary>
    /// Подсчитывает прогрес на основе данных активного блока. Заполнение прогресса в зависисмости от типа блокаю
    /// </summary>
    /// <param name="arg1"></param>
    /// <param name="oldBlock"></param>
    /// <param name="newBlock"></param>
    void HandleMovementonBlockChange(MovementState arg1, Block oldBlock, Block newBlock)
    {
        // All MissionProgress components share the hero's event, so only the one for the active
        // mission updates.
        if(MissionManager.Find().activeMission == mission)
        {
            int newIndex = WorldEditor.Find().GetWorldBlockAtPoint(newBlock.position).indexInWorld;
            // Progress is taken from the scheme entry for this block index and scheme; when no
            // entry matches, the previous value stays.
            SchemeProgress found = schemeProgresData.FirstOrDefault(e => e.blockID == newIndex && e.scheme == newBlock.currentSchemeName);
            if(found != null)
            {
                progress = found.progress;
            }
        }
    }
    /// <summary>
    /// Вызвается когда миссия завершилась.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="success"></param>
    public void OnMissionEnded(Mission sender, bool success)
    {
        Hero.Find().movementState.onBlockChange -= HandleMovementonBlockChange; 
    }   
    /// <summary>
    /// Возвращает прогресс.
    /// </summary>
    /// <returns></returns>
    public float GetProgress()
    {
        return progress;
    }

    public void OnMisssionUpdate(Mission sender, float update)
    {

    }

    /// <summary>
    /// Загружает данные из строчного представления
    /// </summary>
    [ContextMenu("LoadData")]
    void GetDataFromFile()
    {
        if(data)
        {
            // Previous entries are always dropped; lines that do not parse, such as a trailing
            // empty line, are skipped.
            schemeProgresData.Clear();
            string[] lines = data.text.Split('\n');
            foreach(string s in lines)
            {
                SchemeProgress entry = SchemeProgress.FromString(s);
                
                if (entry != null)
                {
                    schemeProgresData.Add(entry);
                }
            }
        }
    }

    /// <summary>
    /// Генерирует пустой файл данных. Используется дизайнерми при этапе производства.
    /// </summary>
    [ContextMenu("GenerateEmptyData")]
    void GetSchemeList()
    {
        // Every entry is written with progress 0, so designers fill in the values by hand in the
        // file and load it with LoadData.
        if (schemeProgresData == null)
            schemeProgresData = new List<SchemeProgress>();
        schemeProgresData.Clear();

        var blockSequence = GetComponent<BlockIdDependendSequence>();
        WorldBlockScheme[] schemes = blockSequence.blocks;        

        // Записываем данные в файлик.
        TextWriter writer = new StreamWriter("Assets/" + mission.identifier + "_ProgressData.txt");

        foreach (var scheme in schemes)
        {
            var newScheme = new SchemeProgress()
            {
                blockID = scheme.blockId,
                scheme = scheme.schemeName                
            };
            schemeProgresData.Add(newScheme);
            writer.WriteLine(newScheme.ToString());
        }

        writer.Close();
    }
}
