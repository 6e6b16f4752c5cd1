/*
 * Sends an analytics event through the AppMetrica instance, carrying one integer value under the
 * given attribute name.
 */
using System.Collections.Generic;

// отправка событий аналитики
public static class AppMetricaMethod
{
    public static void SendEventWichAttribute(string eventName, int value, string attributeName)
    {
        AppMetrica.Instance.ReportEvent(eventName, new Dictionary<string, object> { { attributeName, value } });
    }
}
