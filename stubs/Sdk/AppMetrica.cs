// Stand-in for the AppMetrica analytics plug-in (an outside service): each event the game reports
// is printed as "[event]" with its name and parameters.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AppMetrica
{
    public static AppMetrica Instance { get; } = new AppMetrica();

    public void ReportEvent(string message)
    {
        Driver.Print("[event] " + message);
    }

    public void ReportEvent(string message, Dictionary<string, object> parameters)
    {
        Driver.Print("[event] " + message + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }
}
