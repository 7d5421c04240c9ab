// Stand-in for the StationEngine library. StationEngineIAP is the billing stand-in: it reaches
// no store, so every purchase stays unpaid.
using I2.Loc;
using UnityEngine;

public class StationInjector
{
    public static readonly StationInjector the = new StationInjector();

    public T InjectInstance<T>() where T : new() => new T();
}

public static class StationFormatter
{
    public static string FormatNumber(double value, string format) => value.ToString(format);
}

public class StationEngineIAP
{
    // With no store reached, the price is the offline label.
    public string GetPrice(int iapIndex, bool fromStore) => ScriptLocalization.Get("BANK/free");

    public void PurchaseIAP(int iapIndex) => Debug.Log("billing stand-in: IAP " + iapIndex + " unpaid, nothing granted");
}
