// Stand-in for the store-rating prompt: no store is asked. It counts the prompts, and the user
// taps rate only when a test has said so.
using System;

public class UniRate
{
    static UniRate instance;
    public static UniRate Instance => instance ?? (instance = new UniRate());

    public event Action OnUserAttemptToRate;
    public int prompts;
    public bool userTapsRate;

    public void PromptIfNetworkAvailable()
    {
        prompts++;
        if (userTapsRate) OnUserAttemptToRate?.Invoke();
    }
}
