// Stand-in for the AppMetrica (Yandex) SDK: AppMetrica.Instance, YandexAppMetricaConfig and
// YandexAppMetricaRevenue, as Analytics and the repo's AppMetricaTypes.cs use them.
// No network: each report is kept in AppMetrica.Events (as text, e.g. "Event:Battle_Start") and
// logged.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>Only named by the repo's ConfigUpdateHandler delegate.</summary>
public struct YandexAppMetricaConfig
{
}

public class YandexAppMetricaRevenue
{
    public double Price { get; private set; }
    public string Currency { get; private set; }

    public YandexAppMetricaRevenue(double price, string currency)
    {
        Price = price;
        Currency = currency;
    }
}

public class AppMetrica
{
    public static AppMetrica Instance { get; } = new AppMetrica();

    /// <summary>
    /// Test hook: every report in order: "Event:&lt;name&gt;", "Error:&lt;condition&gt;:&lt;message&gt;",
    /// "Revenue:&lt;price&gt;:&lt;currency&gt;".
    /// </summary>
    public static readonly List<string> Events = new List<string>();

    public void ReportEvent(string message)
    {
        Record("Event:" + message);
    }

    public void ReportError(string condition, string stackTrace)
    {
        Record("Error:" + condition + ":" + stackTrace);
    }

    public void ReportRevenue(YandexAppMetricaRevenue revenue)
    {
        Record("Revenue:" + revenue.Price.ToString(CultureInfo.InvariantCulture) + ":" + revenue.Currency);
    }

    static void Record(string e)
    {
        Events.Add(e);
        Debug.Log("[AppMetrica] " + e);
    }
}
