/*
 * Folds the child conditions' results together with one logic function, starting from the first
 * child.
 */
using UnityEngine;


public class CompoundCondition : TaskCondition
{
    public TaskCondition[] conditions;
    
    
    public LogicFunc func;
  

    /// <summary>
    /// A func value outside the three cases yields true.
    /// </summary>
    public bool DoFunc(bool A, bool B)
    {
        bool result = true;
        switch (func)
        {
            case LogicFunc.AND:
                result = true;
                result = A && B;
                break;
            case LogicFunc.OR:
                result = false;
                result = A || B;
                break;
            case LogicFunc.XOR:
                result = A ^ B;
                break;
		    }

        return result;
    }

    public override bool IsSaisfied()
    {
        // With no children, the result is false for OR and true otherwise.
        bool result = (func == LogicFunc.OR ? false : true);



        if (conditions.Length > 0)
        {
            result = conditions[0].IsSaisfied();

            for (int i = 1; i < conditions.Length; i++)
            {
                // Example with XOR over three true children: true^true gives false, then
                // true^false gives true.
                result = DoFunc(conditions[i].IsSaisfied(), result);
            }
        }

        return result;

    }
}
