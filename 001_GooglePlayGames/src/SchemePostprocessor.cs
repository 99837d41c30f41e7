/*
 * Base hook for adjusting chosen schemes. By default it returns the same array unchanged.
 */
using UnityEngine;

public class SchemePostprocessor : MonoBehaviour 
{
    virtual public SchemeInfo[] Process(SchemeInfo[] info, Block sender, Block init)
    {
        return info;
    }
}
