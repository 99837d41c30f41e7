/*
 * Builds the scheme list for a block by asking the sequence. The result then goes through the
 * postprocessor only when usePostprocessor is set and a postprocessor is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class SchemeScenario : MonoBehaviour
{
    public bool usePostprocessor = false;

    public SchemeSequence sequence;
    public SchemePostprocessor postprocessor;

    private Block lastSender;
    private SchemeInfo[] last;

    public static SchemeScenario Find()
    {
        return Finder.Find<SchemeScenario>();
    }

    public SchemeInfo[] GetNextSchemes(Block sender, Block init = null)
    {
        // Both branches call GetNext, so a CyclicSequence moves on with every call; this branch
        // only records lastSender.
        if (sequence is CyclicSequence && sender != lastSender)
        {
            lastSender = sender;
            last = sequence.GetNext(sender, init);
        }
        else
        {
            last = sequence.GetNext(sender, init);
        }

        List<SchemeInfo> result = new List<SchemeInfo>();
        result.AddRange(last);

        if (postprocessor && usePostprocessor)
        {
            // The SchemeInfo objects are the same instances the sequence returned. A postprocessor
            // such as MissionManagerPostprocessor changes them in place.
            SchemeInfo[] processed = postprocessor.Process(result.ToArray(), sender, init);
            result.Clear();
            result.AddRange(processed);
        }

        return result.ToArray();
    }
}
