// Stand-in for the game's server (the real one can't be had): answers are computed from the
// requests it received, never canned. All state lives in memory and ends with the process.
namespace GameServer;

public class User
{
    public string Id, Name = "false", PushToken, PushDevice, LastPromo;
    public int Energy, Coffee;
    public bool PromoClaimed;
    public DateTime AdLockedUntil;
}

public record Score(User User, string Category, string Country, decimal Value, string Text);

public record Banner(User User, string Name);

// Everything one server instance knows; endpoints lock on it while they read or change it.
public class State
{
    public int LastUserId = 1000;
    public readonly Dictionary<string, User> Users = new();
    public readonly Dictionary<string, User> Devices = new();
    public readonly Dictionary<string, Banner> Banners = new();
    public readonly List<Score> Scores = new();

    // Runs act on the named user under the lock; unknown users get 404 {status "NO USER"}.
    public IResult With(string userId, Func<User, object> act)
    {
        lock (this)
            return userId != null && Users.TryGetValue(userId, out var user)
                ? Results.Ok(act(user))
                : Results.NotFound(new { status = "NO USER" });
    }
}
