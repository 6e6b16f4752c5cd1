/*
 * Forwards a share request to Sharing.ShareVia. Only the "ok" target gets an extra argument, which
 * joins App.OdnoklassnikiAppId and App.OdnoklassnikiSecretId with a semicolon.
 */
#region

using System;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

#endregion

public class ShareController : MonoBehaviour {
	public void ShareIt(string app, string messag) {
		if(app != "ok") {
			Sharing.ShareVia(app, messag, string.Empty);
		} else {
			Sharing.ShareVia(app, messag, string.Format("{0};{1}", App.OdnoklassnikiAppId, App.OdnoklassnikiSecretId));
		}
	}

}
