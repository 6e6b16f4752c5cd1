using Firebase.Messaging;
using UnityEngine;

public class AuthorizationToServer : MonoBehaviour
{
    public ClientServer client;

    // Start is called before the first frame update
    void Start()
    {
        FirebaseMessaging.TokenReceived += OnTokenReceived;
    }

    //токен пуш-уведомлений передаётся клиенту, он отправит его после авторизации
    void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        client.SwichToken(token.Token);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
