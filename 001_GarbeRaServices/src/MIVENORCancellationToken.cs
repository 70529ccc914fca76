namespace GarbeRa.Services;

public class MIVENORCancellationToken
{
    /// <summary>
    /// Reset by Add and set by Stop; it is a plain field with no locking, so it reflects only the
    /// latest of the two calls.
    /// </summary>
    public bool IsUserCancel = false;
    private MIVENORCancellationToken() { }
    private static MIVENORCancellationToken _instance;
    private static readonly object _lock = new object();

    private Dictionary<string, CancellationTokenSource> ListTokens = new Dictionary<string, CancellationTokenSource>();

    public static MIVENORCancellationToken GetInstance()
    {
        if (_instance == null)
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = new MIVENORCancellationToken();
                }
            }
        }
        return _instance;
    }

    /// <summary>
    /// Each job gets its own token under a fresh GUID key; the caller keeps the key to cancel that
    /// job alone with Clear.
    /// </summary>
    public ResToken Add()
    {
        IsUserCancel = false;
        string key = Guid.NewGuid().ToString();
        CancellationTokenSource cancelToken = new CancellationTokenSource();
        lock (ListTokens)
        {
            ListTokens.Add(key, cancelToken);
        }
        return new ResToken
        {
            key = key,
            value = cancelToken,
        };
    }

    public void Stop()
    {
        IsUserCancel = true;
        lock (ListTokens)
        {
            // Iterates over a copy and then empties the map, so all current jobs are cancelled and
            // their sources disposed. Tokens already handed out must not be used after this.
            foreach (var item in ListTokens.ToList())
            {
                item.Value.Cancel();
                item.Value.Dispose();
            }
            ListTokens.Clear();
        }
    }

    /// <summary>
    /// An unknown or already-cleared key is ignored, so calling Clear twice, or after Stop, is
    /// harmless.
    /// </summary>
    public void Clear(string key)
    {
        lock (ListTokens)
        {
            if (ListTokens.TryGetValue(key, out var tokenSource))
            {
                tokenSource.Cancel();
                tokenSource.Dispose();
                ListTokens.Remove(key);
            }
        }
    }
}

public class ResToken

{
    public string? key { set; get; }
    public CancellationTokenSource? value { set; get; }
}
