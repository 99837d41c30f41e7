/*
 * Builds a dictionary from the nine arguments under fixed keys and raises it on EventDispatcher
 * under the name of AnalitycsEvents.WalletOperation. Listeners of that event get every value as
 * passed, nulls included, and nothing here checks or changes the amount or the strings.
 */
using System.Collections.Generic;

/// <summary>
/// Reports a change of the player's coins or clovers on the analytics bus.
/// </summary>
public static class WalletHelper
{
    public static void FormOperation(string operation, int amount, string currency, string source, string flow, string item, string operationType, string result, string reason)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("operation", operation);
        data.Add("amount", amount);
        data.Add("currency", currency);
        data.Add("source", source);
        data.Add("flow", flow);
        data.Add("item", item);
        data.Add("operationType", operationType);
        data.Add("Result", result);
        data.Add("Reason", reason);
        EventDispatcher.CallEvent(AnalitycsEvents.WalletOperation.ToString(), data);
    }
}
