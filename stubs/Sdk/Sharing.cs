// Stand-in for the social sharing plug-in (an outside service): sharing prints "[share]" with the
// network and the message. The network's application ids are placeholders.
using UnityEngine;

public static class Sharing
{
    public static void ShareVia(string app, string message, string ids)
    {
        Driver.Print("[share] " + app + " " + message);
    }
}

public static class App
{
    public const string OdnoklassnikiAppId = "APP_ID_PLACEHOLDER";
    public const string OdnoklassnikiSecretId = "SECRET_ID_PLACEHOLDER";
}
